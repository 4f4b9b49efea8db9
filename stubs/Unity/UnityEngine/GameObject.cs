// Stand-in for the Unity engine (not the engine): a scene object with its components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal string m_PrefabPath;
        /// <summary>Built blank, as a blank prefab or one of its parts.</summary>
        internal bool m_Blank;
        internal bool m_Active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.Attach(this);
            Runtime.m_Roots.Add(t);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return !m_Destroyed && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            transform.HierarchyChanged(was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            if (activeInHierarchy && c is MonoBehaviour mb) mb.Activate();
            return c;
        }

        /// <summary>The first component of that type. A blank prefab (its copy, or a part of it) carries
        /// any game behaviour that is read off it, as the real prefab does: it is added, blank-filled.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t) return t;
            if (m_Blank && typeof(MonoBehaviour).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract) return (T)(object)Resources.Carry(this, typeof(T));
            return default(T);
        }

        /// <summary>The components of that type that it has (none is added).</summary>
        public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            transform.Collect(list, includeInactive);
            return list.ToArray();
        }

        /// <summary>Calls the method of that name (taking the value, where one is given) on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour mb) mb.Invoke(methodName, value);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb) mb.Deactivate(true);
            m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        internal void DestroyTree()
        {
            if (m_Destroyed) return;
            foreach (Transform child in transform.Children()) child.gameObject.DestroyTree();
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour mb) mb.Deactivate(true);
            foreach (Component c in m_Components) c.m_Destroyed = true;
            transform.parent = null;
            Runtime.m_Roots.Remove(transform);
            m_Destroyed = true;
        }
    }
}
