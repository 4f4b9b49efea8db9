// Stand-in for the Unity engine (not the engine): a part attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        /// <summary>The name of the object it is attached to.</summary>
        public override string name
        {
            // A component here can exist before it is attached and then keeps its own name,
            // whereas in Unity a component always has an object.
            get { return (object)m_GameObject != null ? m_GameObject.name : base.name; }
            set
            {
                if ((object)m_GameObject != null) m_GameObject.name = value;
                else base.name = value;
            }
        }

        internal void Attach(GameObject go)
        {
            m_GameObject = go;
            go.m_Components.Add(this);
        }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) mb.EnabledChanged();
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }
}
