// Stand-in for the Unity engine (not the engine): the player loop. The host (stubs/Player, or a
// test) calls Frame() once a frame; the engine's messages and coroutines run from here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Advances one frame per host call to Frame, in this order: time moves on, behaviours that are
    /// enabled but not yet started get Start, then Update, then delayed actions that are due, then
    /// coroutines, then LateUpdate, then end-of-frame coroutines, and finally keys pressed for the
    /// next frame become down. Unlike Unity's loop, there is no rendering or physics step.
    /// </summary>
    public static class Runtime
    {
        internal static readonly List<Transform> m_Roots = new List<Transform>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Action>> s_Delayed = new List<KeyValuePair<float, Action>>();

        /// <summary>The objects at the top of the tree.</summary>
        public static Transform[] Roots() { return m_Roots.ToArray(); }

        /// <summary>An active object by name or slash-separated path from a root, or null; "NAME#N" is
        /// the Nth (from 1) active object of that name or path, in the order of the tree.</summary>
        public static GameObject Find(string path)
        {
            int hash = path.LastIndexOf('#'), n;
            if (hash < 0 || !int.TryParse(path.Substring(hash + 1), out n)) n = 1;
            else path = path.Substring(0, hash);
            foreach (Transform root in Roots())
                foreach (Transform t in Walk(root))
                {
                    string full = PathOf(t);
                    if (t.gameObject.activeInHierarchy && (t.gameObject.name == path || full == path || full.EndsWith("/" + path)) && --n == 0)
                        return t.gameObject;
                }
            return null;
        }

        public static string PathOf(Transform t) { return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name; }

        static IEnumerable<Transform> Walk(Transform t)
        {
            yield return t;
            foreach (Transform child in t.Children())
                foreach (Transform d in Walk(child)) yield return d;
        }

        /// <summary>Runs one frame of <paramref name="deltaTime"/> seconds.</summary>
        public static void Frame(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (Transform root in Roots()) root.Collect(live, false);
            foreach (MonoBehaviour mb in live)
                if (!mb.m_Started && mb.m_OnEnabled && mb.m_Destroyed == false)
                {
                    mb.m_Started = true;
                    mb.Invoke("Start");
                }
            Each(live, "Update");
            foreach (var d in s_Delayed.ToArray())
                if (d.Key <= Time.time)
                {
                    s_Delayed.Remove(d);
                    d.Value();
                }
            Step(false);
            Each(live, "LateUpdate");
            // With no rendering step, coroutines waiting on WaitForEndOfFrame resume right after
            // LateUpdate, where Unity would resume them after the frame is drawn.
            Step(true);
            Input.EndFrame();
        }

        static void Each(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour mb in live)
                if (mb.m_OnEnabled && mb.m_Started) mb.Invoke(message);
        }

        internal static void Delay(float seconds, Action action) { s_Delayed.Add(new KeyValuePair<float, Action>(Time.time + seconds, action)); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
            s_Coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (ReferenceEquals(c.m_Owner, owner) && (name == null || c.m_Name == name)) Finish(c);
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
        }

        static void Step(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done || (c.m_Waiting is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && c.m_Frame == Time.frameCount) continue;
                if (c.m_Waiting is WaitForSeconds w && w.m_Until > Time.time) continue;
                if (c.m_Waiting is Coroutine inner && !inner.m_Done) continue;
                Resume(c);
            }
        }

        static void Resume(Coroutine c)
        {
            try
            {
                if (!c.m_Routine.MoveNext())
                {
                    Finish(c);
                    return;
                }
            }
            catch (Exception e)
            {
                Finish(c);
                ReportException(e);
                return;
            }
            c.m_Waiting = c.m_Routine.Current;
            c.m_Frame = Time.frameCount;
            if (c.m_Waiting is WaitForSeconds w) w.m_Until = Time.time + w.m_Seconds;
        }

        internal static void ReportException(Exception e) { Debug.LogException(e); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Name;
        internal object m_Waiting;
        internal bool m_Done;
        internal int m_Frame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        internal float m_Until;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
