// Stand-in for the Unity engine (not the engine): position in the object tree.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform m_Parent;
        readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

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
