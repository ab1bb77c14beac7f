/*
 * Keeps a stack of open UI windows whose last entry is the top. Init must run first: it finds the
 * WindowCanvas and WindowFade, makes fade clicks close the top window and hides everything. Show
 * parents a window under the canvas and animates it in. The Hide overloads pop windows and destroy
 * or disable them after the delay AnimateHide returns. Each stack change ends in RefreshFade,
 * which passes the window count and the top window to the fade.
 */
using System.Collections;
using System.Collections.Generic;
using CalsaLio.Utils;
using UnityEngine;

namespace CalsaLio.Windows
{
    public class WindowModel : IWindowModel
    {
        WindowCanvas windowCanvas;
        WindowFade windowFade;
        Transform IWindowModel.WindowsParent => windowCanvas.WindowParent;

        readonly List<Window> windows = new List<Window>();

        public void Init()
        {
            Debug.Log("[Window] Initializing...");
            windowCanvas = Object.FindObjectOfType<WindowCanvas>();
            windowFade = Object.FindObjectOfType<WindowFade>();
            windowFade.OnClick += HideTopWindow;

            Hide();
        }

        public Window GetTop()
        {
            if (windows.Count > 0)
            {
                return windows[windows.Count - 1];
            }
            return null;
        }

        public void Show(Window window, float delay = 0f)
        {
            // Deactivated at once so a delayed window stays hidden until ShowNow turns it back on.
            window.gameObject.SetActive(false);
            if (delay > 0f)
            {
                CoroutineManager.StartCoroutine(ShowDelayed(window, delay));
            }
            else
            {
                ShowNow(window);
            }
        }

        IEnumerator ShowDelayed(Window window, float delay)
        {
            // A realtime wait, so the delay still elapses when Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(delay);
            ShowNow(window);
        }

        void ShowNow(Window window)
        {
            // Unity's null check also catches a window destroyed while the delay ran.
            if (window == null) return;

            window.gameObject.SetActive(true);
            CanvasGroup windowCanvasGroup = window.CanvasGroup;
            if (windowCanvasGroup != null)
            {
                windowCanvasGroup.interactable = true;
                windowCanvasGroup.blocksRaycasts = true;
            }

            windows.Add(window);
            window.transform.SetParent(windowCanvas.WindowParent, false);
            window.AnimateShow();
            RefreshFade();
        }

        public void HideTopWindow()
        {
            Window topWindow = GetTop();
            if (topWindow != null)
            {
                Hide(topWindow);
            }
        }

        public void Hide(Window window, bool destroy = true)
        {
            // Only windows still on the stack are animated out, so hiding the same window a second
            // time does nothing.
            bool wasInList = windows.Remove(window);

            if (wasInList)
            {
                if (destroy)
                {
                    // AnimateHide's return value is the wait before the GameObject is destroyed or
                    // made non-interactive.
                    CoroutineManager.StartCoroutine(DestroyDelayed(window.gameObject, window.AnimateHide()));
                }
                else
                {
                    CoroutineManager.StartCoroutine(DisableDelayed(window.gameObject, window.AnimateHide()));
                }

                RefreshFade();
            }

        }

        IEnumerator DestroyDelayed(GameObject window, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            Object.Destroy(window);
        }

        public void Hide<T>()
        {
            for (int i = 0; i < windows.Count; i++)
            {
                Window window = windows[i];
                if (window is T)
                {
                    Object.Destroy(window.gameObject, window.AnimateHide());
                    windows.RemoveAt(i);
                    // Steps back after RemoveAt so the element that shifted into slot i is still
                    // checked.
                    i--;
                }
            }

            RefreshFade();
        }

        public void Hide()
        {
            foreach (var window in windows)
            {
                CoroutineManager.StartCoroutine(DestroyDelayed(window.gameObject, window.AnimateHide()));
            }

            // Cleared after the loop rather than during it, since a foreach cannot run over a list
            // that is being changed.
            windows.Clear();
            RefreshFade();
        }

        void RefreshFade()
        {
            windowFade.Refresh(windows.Count, GetTop());
        }

        IEnumerator DisableDelayed(GameObject window, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);

            // The window stays active here; only its CanvasGroup stops taking input and raycasts.
            CanvasGroup canvasGroup = window.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
                canvasGroup.interactable = false;
                canvasGroup.blocksRaycasts = false;
            }
        }
    }
}
