// Stand-in for the Unity engine (UnityEngine): GameObject, with its components, activation and
// component lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;

        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, true)
        {
            foreach (var type in components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, bool rect, bool root)
        {
            this.name = name;
            var t = rect ? new RectTransform() : new Transform();
            t.owner = this;
            components.Add(t);
            if (root)
            {
                t.Attach(null);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                var parent = transform.parent;
                return activeSelfValue && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfValue = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            var component = AddComponentQuietly(type);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        internal Component AddComponentQuietly(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Gather(found, includeInactive);
            return found.ToArray();
        }

        void Gather<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (var component in components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Gather(found, includeInactive);
            }
        }

        /// <summary>
        /// This walks up through inactive GameObjects too. Unity's GetComponentInParent without
        /// includeInactive returns only components on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }
    }
}
