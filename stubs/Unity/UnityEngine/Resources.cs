// Stand-in for the Unity engine (not the engine): assets. A text file under Resources/ beside the
// program loads as a TextAsset; a path with no file gives a blank prefab: a GameObject named
// after the path's last part, carrying the game's MonoBehaviour of that name if there is one
// (and, on it or its parts, any other behaviour the game reads off them, once it is read), each
// unset serialized field of a GameObject or Component type filled with a blank child of that name
// (arrays with a few blank elements; a GameObject child carries a collider, as a button does).
// Art is not loaded.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        const int ArrayElements = 6, Depth = 4;

        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        static Object Load(string path, Type type)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file != null) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            if (type != typeof(GameObject)) return null;
            return BuildPrefab(path, false);
        }

        internal static GameObject BuildPrefab(string path, bool active)
        {
            string name = path.TrimEnd('/').Split('/').Last();
            GameObject go = Blank(name, GameType(name), Depth);
            go.m_PrefabPath = path;
            if (active) go.transform.Wake();
            else
            {
                go.SetActive(false);
                Runtime.m_Roots.Remove(go.transform);
            }
            return go;
        }

        static Type GameType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetTypes().FirstOrDefault(x => x.Name == name && !x.IsAbstract && !x.IsGenericType && typeof(MonoBehaviour).IsAssignableFrom(x));
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>A blank object built quietly: no message goes out until the whole tree stands.</summary>
        static GameObject Blank(string name, Type component, int depth)
        {
            GameObject go = new GameObject(name) { m_Blank = true };
            if (component == null || component == typeof(Transform) || component == typeof(GameObject)) return go;
            Part(go, component, depth);
            return go;
        }

        /// <summary>A component of that type attached to go, its fields filled to that depth.</summary>
        static Component Part(GameObject go, Type type, int depth)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.Attach(go);
            if (depth > 0) Fill(c, depth - 1);
            return c;
        }

        /// <summary>A behaviour the game reads off a blank prefab that lacks it: added, blank-filled.</summary>
        internal static Component Carry(GameObject go, Type type)
        {
            Component c = Part(go, type, Depth);
            if (go.activeInHierarchy) ((MonoBehaviour)c).Activate();
            return c;
        }

        static void Fill(Component c, int depth)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (f.FieldType.IsArray && f.FieldType.GetArrayRank() != 1) continue;
                    Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    if (!typeof(GameObject).IsAssignableFrom(ft) && !typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract) continue;
                    object value = f.GetValue(c);
                    if (f.FieldType.IsArray)
                    {
                        // An array the code made at a fixed size keeps its size; its empty slots are filled.
                        Array arr = value as Array;
                        if (arr == null || arr.Length == 0) arr = Array.CreateInstance(ft, ArrayElements);
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) == null) arr.SetValue(Child(c, f.Name + i, ft, depth), i);
                        f.SetValue(c, arr);
                    }
                    else if (value == null) f.SetValue(c, Child(c, f.Name, ft, depth));
                }
        }

        static object Child(Component owner, string name, Type type, int depth)
        {
            GameObject go = Blank(name, type, depth);
            go.transform.parent = owner.transform;
            // A widget object in a prefab answers clicks: it carries a collider, as NGUI's buttons do.
            if (type == typeof(GameObject)) go.AddComponent<BoxCollider>();
            if (type == typeof(GameObject)) return go;
            return type == typeof(Transform) ? go.transform : (object)go.m_Components.First(x => type.IsInstanceOfType(x));
        }
    }
}
