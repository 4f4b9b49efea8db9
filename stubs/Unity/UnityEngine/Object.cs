// Stand-in for the Unity engine (not the engine): the base of every engine object. A destroyed
// object compares equal to null, as in Unity.
namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_Destroyed;
            bool bNull = (object)b == null || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Unity waits until the end of the frame to destroy the object; here it is destroyed at
        /// once.
        /// </summary>
        public static void Destroy(Object obj) { DestroyImmediate(obj); }

        public static void Destroy(Object obj, float t) { Runtime.Delay(t, () => Destroy(obj)); }

        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            if (obj is Component c && !(obj is Transform)) c.gameObject.RemoveComponent(c);
            else if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform t) t.gameObject.DestroyTree();
            else obj.m_Destroyed = true;
        }

        /// <summary>A copy of a prefab from Resources.Load: built again from the prefab's path.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Unity copies any object; this copies only a prefab from Resources.Load and throws
            // for anything else.
            GameObject go = original as GameObject;
            if (go == null || go.m_PrefabPath == null)
                throw new System.NotSupportedException("the stand-in instantiates prefabs loaded by Resources.Load only");
            return (T)(Object)Resources.BuildPrefab(go.m_PrefabPath, true);
        }

        public static Object Instantiate(Object original) { return Instantiate<Object>(original); }

        public override string ToString() { return name; }
    }
}
