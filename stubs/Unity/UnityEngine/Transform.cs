// Stand-in for the Unity engine (not the engine): the place in the object tree and in space
// (position, rotation, scale; a child is placed through its parents).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform m_Parent;
        readonly List<Transform> m_Children = new List<Transform>();

        Quaternion m_LocalRotation = Quaternion.identity;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        /// <summary>Rotation in the parent's space; a value that is not of unit length is scaled to it.</summary>
        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value.Normalized(); }
        }

        /// <summary>Rotation in the world.</summary>
        public Quaternion rotation
        {
            get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation.Times(m_LocalRotation); }
            set { m_LocalRotation = (object)m_Parent == null ? value.Normalized() : m_Parent.rotation.Inverse().Times(value.Normalized()); }
        }

        /// <summary>Sets the rotation in the world from degrees about z, x and y.</summary>
        public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }

        /// <summary>Position in the world: the local position taken through each parent's scale, rotation and position.</summary>
        public Vector3 position
        {
            get { return (object)m_Parent == null ? localPosition : m_Parent.ToWorld(localPosition); }
            set { localPosition = (object)m_Parent == null ? value : m_Parent.ToLocal(value); }
        }

        Vector3 ToWorld(Vector3 p)
        {
            Vector3 q = m_LocalRotation.Rotate(Vector3.Scale(localScale, p)) + localPosition;
            return (object)m_Parent == null ? q : m_Parent.ToWorld(q);
        }

        Vector3 ToLocal(Vector3 world)
        {
            Vector3 q = m_LocalRotation.Inverse().Rotate(((object)m_Parent == null ? world : m_Parent.ToLocal(world)) - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (ReferenceEquals(m_Parent, value)) return;
                bool was = gameObject.activeInHierarchy;
                if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
                else Runtime.m_Roots.Remove(this);
                m_Parent = value;
                if ((object)value != null) value.m_Children.Add(this);
                else if (!gameObject.m_Destroyed) Runtime.m_Roots.Add(this);
                HierarchyChanged(was);
            }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        /// <summary>Every child becomes a top object.</summary>
        public void DetachChildren()
        {
            foreach (Transform child in Children()) child.parent = null;
        }

        /// <summary>The child at that name or slash-separated path, or null.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.m_Children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

        internal Transform[] Children() { return m_Children.ToArray(); }

        internal void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return;
            foreach (Component c in gameObject.m_Components) if (c is T t) list.Add(t);
            foreach (Transform child in Children()) child.Collect(list, includeInactive);
        }

        /// <summary>Sends OnEnable/OnDisable (and Awake on first activation) down the tree when
        /// the object's active state in the hierarchy changed from <paramref name="was"/>.</summary>
        internal void HierarchyChanged(bool was)
        {
            if (gameObject.activeInHierarchy == was) return;
            Propagate(!was, true);
        }

        internal void Wake()
        {
            if (gameObject.activeInHierarchy) Propagate(true, true);
        }

        void Propagate(bool active, bool top)
        {
            if (!top && !gameObject.m_Active) return;
            foreach (Component c in gameObject.m_Components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (active) mb.Activate();
                    else mb.Deactivate(false);
                }
            foreach (Transform child in Children()) child.Propagate(active, false);
        }
    }
}
