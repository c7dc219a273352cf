// Plain stand-in for the Unity engine: the runtime behind the frame loop (messages, coroutines, Invoke, destroy, scenes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal readonly float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal readonly float m_Seconds; public WaitForSecondsRealtime(float time) { m_Seconds = time; } }
    /// <summary>
    /// Fixed values here: every operation reads as finished with progress 1, whereas Unity's
    /// reports the work still under way until it completes.
    /// </summary>
    public class AsyncOperation : YieldInstruction { public bool isDone => true; public float progress => 1f; }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal int ResumeFrame;
        internal double WaitTime = double.MinValue, WaitReal = double.MinValue;
        internal bool Done;
        internal Coroutine WaitFor;
        internal bool Ready => (WaitFor == null || WaitFor.Done) && Time.frameCount >= ResumeFrame
            && Time.s_Time >= WaitTime - 1e-5 && Time.s_Real >= WaitReal - 1e-5;
    }

    internal static class Engine
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string name, double at)> Invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object obj, double at)> Doomed = new List<(Object, double)>();
        internal static string ActiveScene = "";
        internal static bool InFixed;
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> LiveObjects() => Objects.Where(g => !g.m_Destroyed).ToArray();
        internal static IEnumerable<GameObject> RootObjects() => LiveObjects().Where(g => g.transform.parent == null);

        internal static void Register(GameObject go) { go.m_Scene = ActiveScene; Objects.Add(go); }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            return s_Methods[(type, name)] = m;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            var m = FindMethod(mb.GetType(), message);
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, null);
                if (r is IEnumerator e && message == "Start") StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken) { mb.m_Awoken = true; Send(mb, "Awake"); }
            if (!mb.m_Destroyed && mb.m_Enabled && !mb.m_Running && mb.gameObject.activeInHierarchy) { mb.m_Running = true; Send(mb, "OnEnable"); }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.m_Running) return;
            mb.m_Running = false;
            Send(mb, "OnDisable");
        }

        static List<GameObject> Subtree(GameObject go)
        {
            var l = new List<GameObject> { go };
            for (int i = 0; i < l.Count; i++) foreach (var c in l[i].transform.Children) l.Add(c.gameObject);
            return l;
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            Behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy || mb.m_Destroyed) return;
            if (mb.m_Enabled) Wake(mb); else Sleep(mb);
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            foreach (var g in Subtree(go))
                foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.m_Destroyed || g.m_Destroyed) continue;
                    if (active) { if (g.activeInHierarchy) Wake(mb); }
                    else { Sleep(mb); StopCoroutines(mb, c => true); }
                }
        }

        // Awake/OnEnable for a freshly copied tree (after the whole tree exists).
        internal static void Activate(GameObject root)
        {
            var all = Subtree(root);
            foreach (var g in all) { g.m_InScene = true; Register(g); foreach (var mb in g.m_Components.OfType<MonoBehaviour>()) Behaviours.Add(mb); }
            foreach (var g in all)
                foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToArray())
                    if (!mb.m_Destroyed && !g.m_Destroyed && g.activeInHierarchy) Wake(mb);
        }

        // ---- destroy ----
        internal static void DestroyLater(Object obj, float t)
        {
            if (Doomed.Any(d => ReferenceEquals(d.obj, obj))) return;
            Doomed.Add((obj, t <= 0 ? double.MinValue : Time.s_Time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed || obj.m_Dying) return;
            obj.m_Dying = true;
            if (obj is GameObject go)
            {
                var all = Subtree(go);
                foreach (var g in all) g.m_Dying = true;
                foreach (var g in all) foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToArray()) Sleep(mb);
                foreach (var g in all) foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToArray()) if (mb.m_Awoken && !mb.m_Destroyed) Send(mb, "OnDestroy");
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (var g in all)
                {
                    g.m_Destroyed = true;
                    foreach (var c in g.m_Components) Kill(c);
                }
                Objects.RemoveAll(g => g.m_Destroyed);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) { Sleep(mb); if (mb.m_Awoken) Send(mb, "OnDestroy"); }
                Kill(c);
                c.gameObject?.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Kill(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.m_Running = false;
                Behaviours.Remove(mb);
                StopCoroutines(mb, x => true);
                Invokes.RemoveAll(i => i.mb == mb);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { Owner = mb, Routine = routine };
            co.Stack.Push(routine);
            Coroutines.Add(co);
            Step(co, true);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var c in Coroutines.Where(c => c.Owner == mb && which(c)).ToArray()) { c.Done = true; Coroutines.Remove(c); }
        }

        // The first step runs inside StartCoroutine; an exception there reaches the caller (later ones are logged).
        static void Step(Coroutine co, bool first = false)
        {
            co.WaitFor = null; co.WaitTime = co.WaitReal = double.MinValue;
            while (!co.Done)
            {
                var top = co.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    co.Done = true; Coroutines.Remove(co);
                    if (first) throw;
                    Debug.LogException(e); return;
                }
                if (!more)
                {
                    if (co.Stack.Count > 0) co.Stack.Pop();
                    if (co.Stack.Count == 0) { co.Done = true; Coroutines.Remove(co); }
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.WaitTime = Time.s_Time + w.m_Seconds; return;
                    case WaitForSecondsRealtime w: co.WaitReal = Time.s_Real + w.m_Seconds; return;
                    case Coroutine c: co.WaitFor = c; return;
                    case IEnumerator e: co.Stack.Push(e); continue;
                    default: co.ResumeFrame = Time.frameCount + 1; return;
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in Coroutines.ToArray())
            {
                if (co.Done) continue;
                if (co.Owner.m_Destroyed || !co.Owner.gameObject.activeInHierarchy) { co.Done = true; Coroutines.Remove(co); continue; }
                if (co.Ready) Step(co);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float t) => Invokes.Add((mb, name, Time.s_Time + t));
        internal static void CancelInvoke(MonoBehaviour mb, string name) => Invokes.RemoveAll(i => i.mb == mb && (name == null || i.name == name));

        static void RunInvokes()
        {
            foreach (var inv in Invokes.ToArray())
            {
                if (Time.s_Time < inv.at - 1e-5 || !Invokes.Remove(inv) || inv.mb.m_Destroyed) continue;
                var m = FindMethod(inv.mb.GetType(), inv.name);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + inv.mb.GetType().Name + "." + inv.name + " couldn't be called."); continue; }
                try { m.Invoke(inv.mb, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        // ---- frame ----
        static void Each(string message)
        {
            foreach (var mb in Behaviours.ToArray())
                if (mb.m_Running && !mb.m_Destroyed && mb.m_Started) Send(mb, message);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var todo = Behaviours.Where(mb => mb.m_Running && !mb.m_Started && !mb.m_Destroyed).ToArray();
                if (todo.Length == 0) return;
                foreach (var mb in todo) if (mb.m_Running && !mb.m_Started && !mb.m_Destroyed) { mb.m_Started = true; Send(mb, "Start"); }
            }
        }

        internal static void Frame()
        {
            Time.Advance();
            SceneManager.ProcessPending();
            RunStarts();
            Time.s_FixedAcc += Time.s_Delta;
            while (Time.s_FixedAcc >= Time.fixedDeltaTime - 1e-6 && Time.fixedDeltaTime > 0)
            {
                Time.s_FixedAcc -= Time.fixedDeltaTime;
                InFixed = true;
                try { Each("FixedUpdate"); } finally { InFixed = false; }
            }
            Each("Update");
            RunCoroutines();
            RunInvokes();
            Each("LateUpdate");
            foreach (var d in Doomed.ToArray())
                if (Time.s_Time >= d.at - 1e-5) { Doomed.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
        }

        internal static void DestroyAll()
        {
            for (int pass = 0; pass < 5 && Objects.Count > 0; pass++)
                foreach (var r in RootObjects().ToArray()) DestroyNow(r);
            Objects.Clear(); Behaviours.Clear(); Coroutines.Clear(); Invokes.Clear(); Doomed.Clear();
            ActiveScene = "";
        }
    }
}
