// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform, a parent chain of local
// position, rotation and scale with world values derived from it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            // This stub has no setter, unlike Unity, where localRotation can be assigned.
            get { return localRotationValue; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Vector3 position
        {
            get
            {
                return parentValue == null
                    ? localPositionValue
                    : parentValue.position + parentValue.rotation * Vector3.Scale(parentValue.lossyScale, localPositionValue);
            }
            set
            {
                localPositionValue = parentValue == null
                    ? value
                    : Divide(Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position), parentValue.lossyScale);
            }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotationValue = Quaternion.Euler(value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return parentValue == null ? Engine.Roots.IndexOf(gameObject) : parentValue.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, while Unity also reorders root objects.
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
                parentValue.children.Insert(System.Math.Min(index, parentValue.children.Count), this);
            }
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            Attach(parent);
            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
                localScaleValue = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
            }
            Engine.ActiveChanged(gameObject, was);
        }

        internal void Attach(Transform parent)
        {
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            else
            {
                Engine.Roots.Remove(gameObject);
            }
            parentValue = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else
            {
                Engine.Roots.Add(gameObject);
            }
        }

        internal virtual void CopyLocal(Transform source)
        {
            localPositionValue = source.localPositionValue;
            localRotationValue = source.localRotationValue;
            localScaleValue = source.localScaleValue;
        }

        static Vector3 Divide(Vector3 v, Vector3 scale)
        {
            return new Vector3(Over(v.x, scale.x), Over(v.y, scale.y), Over(v.z, scale.z));
        }

        static float Over(float value, float scale)
        {
            return scale == 0f ? 0f : value / scale;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 sizeDelta;

        /// <summary>
        /// Here anchoredPosition is just the local x and y. In Unity it is measured from the
        /// anchors, not from the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // Here the size goes straight into sizeDelta. In Unity, sizeDelta equals the size only
            // when both anchors on that axis coincide.
            if (axis == Axis.Horizontal)
            {
                sizeDelta.x = size;
            }
            else
            {
                sizeDelta.y = size;
            }
        }

        internal override void CopyLocal(Transform source)
        {
            base.CopyLocal(source);
            sizeDelta = ((RectTransform)source).sizeDelta;
        }
    }
}
