// Stand-in for the Unity engine (not the engine): a script component. The engine's messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool m_Awake, m_Started, m_OnEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Runtime.Start(this, (IEnumerator)Find(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { Runtime.Stop(this, methodName); }

        public void StopAllCoroutines() { Runtime.Stop(this, null); }

        /// <summary>The method of that name taking no value, or the value's type where one is given.</summary>
        internal static MethodInfo Find(Type type, string name, Type arg = null)
        {
            lock (s_Methods)
            {
                string key = arg == null ? name : name + "(" + arg.Name;
                if (s_Methods.TryGetValue((type, key), out MethodInfo m)) return m;
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, arg == null ? Type.EmptyTypes : new[] { arg }, null);
                return s_Methods[(type, key)] = m;
            }
        }

        internal void Invoke(string message, object value = null)
        {
            MethodInfo m = Find(GetType(), message, value == null ? null : value.GetType());
            if (m == null) return;
            try
            {
                // Here any message that returns an IEnumerator runs as a coroutine; Unity lets
                // only some messages, such as Start, be coroutines and reports an error for
                // others, such as Update.
                if (m.Invoke(this, value == null ? null : new[] { value }) is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Runtime.ReportException(e.InnerException);
            }
        }

        internal void Activate()
        {
            if (!m_Awake)
            {
                m_Awake = true;
                Invoke("Awake");
            }
            EnabledChanged();
        }

        internal void Deactivate(bool destroy)
        {
            if (m_OnEnabled)
            {
                m_OnEnabled = false;
                Invoke("OnDisable");
            }
            Runtime.Stop(this, null);
            if (destroy && m_Awake) Invoke("OnDestroy");
        }

        internal void EnabledChanged()
        {
            bool on = enabled && gameObject.activeInHierarchy && m_Awake;
            if (on == m_OnEnabled) return;
            m_OnEnabled = on;
            Invoke(on ? "OnEnable" : "OnDisable");
        }
    }
}
