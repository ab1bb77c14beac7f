// Replacement for the publishing SDK's window types (CalsaLio.Windows) that WindowModel in src/
// drives: windows that fade in and out, the canvas that holds them and the dimming layer.
using System;
using System.Collections;
using UnityEngine;

namespace CalsaLio.Windows
{
    public interface IWindowModel
    {
        Transform WindowsParent { get; }

        void Init();

        Window GetTop();

        void Show(Window window, float delay = 0f);

        void HideTopWindow();

        void Hide(Window window, bool destroy = true);

        void Hide<T>();

        void Hide();
    }

    public class Window : MonoBehaviour
    {
        public float FadeDuration = 0.25f;

        public CanvasGroup CanvasGroup
        {
            get { return GetComponent<CanvasGroup>(); }
        }

        public void AnimateShow()
        {
            StartCoroutine(Fade(1f));
        }

        /// <summary>
        /// Fades the window out and returns how long that takes, in seconds.
        /// </summary>
        public float AnimateHide()
        {
            StartCoroutine(Fade(0f));
            return FadeDuration;
        }

        IEnumerator Fade(float target)
        {
            var group = CanvasGroup;
            if (group == null)
            {
                yield break;
            }
            float speed = 1f / FadeDuration;
            while (group.alpha != target)
            {
                group.alpha = Mathf.MoveTowards(group.alpha, target, Time.unscaledDeltaTime * speed);
                yield return null;
            }
        }
    }

    public class WindowCanvas : MonoBehaviour
    {
        public Transform WindowParent;
    }

    public class WindowFade : MonoBehaviour
    {
        public event Action OnClick;

        /// <summary>
        /// Called by the fade's UI button.
        /// </summary>
        public void Click()
        {
            OnClick?.Invoke();
        }

        /// <summary>
        /// Shown while any window is open, right behind the top window among its siblings.
        /// </summary>
        public void Refresh(int open, Window top)
        {
            gameObject.SetActive(open > 0);
            if (top != null)
            {
                int index = top.transform.GetSiblingIndex();
                transform.SetSiblingIndex(transform.GetSiblingIndex() < index ? index - 1 : index);
            }
        }
    }
}
