// Stand-in for the Unity engine (UnityEngine): Object, with Unity's null for destroyed objects,
// Instantiate (a clone of a whole hierarchy with its serialized fields) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;

        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return destroyed;
            }
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return id;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!ReferenceEquals(obj, null))
            {
                Engine.QueueDestroy(obj, t);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only components are searched, so asking for a GameObject or a ScriptableObject type
            // gives null here. Unity's FindObjectOfType finds any loaded object of the type.
            foreach (var component in Engine.Collect<Component>())
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, true, position, rotation);
        }

        static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be cloned here: passing a component as original fails this
            // cast with an InvalidCastException. Unity instead clones that component's whole
            // GameObject and returns the matching component on the clone.
            var source = (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(source, map);
            clone.name = source.name + " (Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }

            clone.transform.Attach(parent);
            if (placed)
            {
                clone.transform.SetPositionAndRotation(position, rotation);
            }
            if (clone.activeInHierarchy)
            {
                Engine.Activate(clone);
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, source.transform is RectTransform, false);
            clone.tag = source.tag;
            clone.activeSelfValue = source.activeSelf;
            map[source] = clone;
            foreach (var component in source.components)
            {
                map[component] = component is Transform
                    ? clone.transform
                    : clone.AddComponentQuietly(component.GetType());
            }
            clone.transform.CopyLocal(source.transform);

            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.Attach(clone.transform);
            }
            return clone;
        }

        /// <summary>
        /// Copies what Unity serializes: public fields without [NonSerialized] and non-public ones
        /// with [SerializeField]; references into the cloned hierarchy point at their clones.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(flags))
                {
                    bool serialized = field.IsPublic
                        ? !field.IsDefined(typeof(NonSerializedAttribute))
                        : field.IsDefined(typeof(SerializeField));
                    if (serialized && !field.IsInitOnly)
                    {
                        field.SetValue(to, Remap(field.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var clone) ? clone : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other reference, such as an instance of a [Serializable] class or a dictionary,
            // ends up shared by the original and the clone here. Unity's serializer gives the
            // clone its own copy of serializable class instances.
            return value;
        }
    }
}
