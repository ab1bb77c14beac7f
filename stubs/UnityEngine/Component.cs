// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour, whose
// messages (Awake, OnEnable, Start, Update, ...) the frame runner in Engine.cs sends.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
        }

        public string tag
        {
            get { return owner.tag; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue != value)
                {
                    enabledValue = value;
                    OnEnabledChanged();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledValue && owner.activeInHierarchy; }
        }

        internal virtual void OnEnabledChanged()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        // True between an OnEnable and its OnDisable.
        internal bool live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity refuses, with an error, to start a coroutine on an inactive GameObject; this
            // starts it anyway and runs its first step at once.
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        internal override void OnEnabledChanged()
        {
            if (awoken && gameObject.activeInHierarchy)
            {
                Engine.SetLive(this, enabled);
            }
        }
    }
}
