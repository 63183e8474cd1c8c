// Stand-in for UnityEngine.Transform (Unity engine): parent/child tree and local/world pose.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }

        public Vector3 position
        {
            get => m_parent != null ? m_parent.TransformPoint(m_localPosition) : m_localPosition;
            set => m_localPosition = m_parent != null ? m_parent.InverseTransformPoint(value) : value;
        }

        public Quaternion rotation
        {
            get => m_parent != null ? m_parent.rotation * m_localRotation : m_localRotation;
            set => m_localRotation = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        Vector3 lossyScale => m_parent != null ? Vector3.Scale(m_parent.lossyScale, m_localScale) : m_localScale;

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_localRotation * Vector3.Scale(m_localScale, point) + m_localPosition;
            return m_parent != null ? m_parent.TransformPoint(p) : p;
        }

        Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = m_parent != null ? m_parent.InverseTransformPoint(point) : point;
            p = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
            return new Vector3(Div(p.x, m_localScale.x), Div(p.y, m_localScale.y), Div(p.z, m_localScale.z));
        }

        static float Div(float a, float b) => b != 0f ? a / b : 0f;

        public Transform parent { get => m_parent; set => SetParent(value, true); }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null) t = t.m_parent;
                return t;
            }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == (object)m_parent) return;
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            bool rootKept = root.m_gameObject.m_dontDestroy;
            World.ChangeActivation(m_gameObject, () =>
            {
                m_parent?.m_children.Remove(this);
                m_parent = parent;
                parent?.m_children.Add(this);
                if (worldPositionStays)
                {
                    position = worldPos;
                    rotation = worldRot;
                    Vector3 ps = parent != null ? parent.lossyScale : Vector3.one;
                    m_localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
                }
            });
            if (parent == null && rootKept) m_gameObject.m_dontDestroy = true;
        }

        public int childCount => m_children.Count;

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
        /// throws its own exception.
        /// </summary>
        public Transform GetChild(int index) => m_children[index];

        public void SetSiblingIndex(int index)
        {
            // A root transform has no parent, so this throws NullReferenceException here, unlike
            // Unity, which reorders root objects within the scene.
            m_parent.m_children.Remove(this);
            m_parent.m_children.Insert(index, this);
        }

        // Find: a direct child by name.
        public Transform Find(string name) => m_children.Find(child => child.m_gameObject.name == name);

        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

        internal void CopyLocalPose(Transform from)
        {
            m_localPosition = from.m_localPosition;
            m_localRotation = from.m_localRotation;
            m_localScale = from.m_localScale;
        }
    }
}
