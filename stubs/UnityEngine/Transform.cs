/*
 * Stands in for the Unity engine's Transform and RectTransform: a parent, children, and a local
 * position, rotation and scale, from which the position and rotation in the world follow (scale
 * takes no part in them here).
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }
    }

    public class RectTransform : Transform
    {
    }
}
