// Stand-in for the Unity engine: the player loop's messages by reflection, activation, destroy, Invoke and coroutines, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    /// <summary>Waits on scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal int kind, frame; // kind: 0 next frame, 1 seconds, 2 end of frame, 3 another coroutine, 4 AsyncOperation
        internal double until;
        internal object wait;
        internal bool done;
    }

    public static partial class EngineHost
    {
        // ---- messages: methods found by name on the behaviour's class and its bases, private ones too; cached per type ----
        static readonly Dictionary<(Type, string), (MethodInfo m0, MethodInfo m1)> methods = new Dictionary<(Type, string), (MethodInfo, MethodInfo)>();

        static (MethodInfo m0, MethodInfo m1) Lookup(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var r)) return r;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && r.m0 == null) r.m0 = m;
                    else if (n == 1 && r.m1 == null) r.m1 = m;
                }
            return methods[(type, name)] = r;
        }

        static bool TryInvoke(MonoBehaviour mb, string name, object arg, out object result)
        {
            result = null;
            var (m0, m1) = Lookup(mb.GetType(), name);
            MethodInfo m;
            if (m1 != null && (arg != null ? m1.GetParameters()[0].ParameterType.IsInstanceOfType(arg) : m0 == null)) m = m1;
            else if (m0 != null) m = m0;
            else return false;
            try { result = m.Invoke(mb, m == m1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            return true;
        }

        /// <summary>Calls the named method (0 or 1 parameter); a returned IEnumerator runs as a coroutine. False if there is none.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            if (!TryInvoke(mb, name, arg, out var result)) return false;
            if (result is IEnumerator it) StartCoroutine(mb, it, name);
            return true;
        }

        /// <summary>The message to every behaviour on g (disabled ones too, as Unity's SendMessage); true if any had the method.</summary>
        internal static bool Send(GameObject g, string name, object arg)
        {
            bool any = false;
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) any |= Call(mb, name, arg);
            return any;
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
        static void Guard(Action a) { try { a(); } catch (Exception e) { Report(e); } }

        // ---- activation: Awake once when the object is (or becomes) active in the scene, OnEnable/OnDisable with the state ----
        internal static void WakeOne(MonoBehaviour mb)
        {
            if (suspend > 0 || mb.destroyed || mb.go == null || !mb.go.inScene || !mb.go.activeInHierarchy) return;
            if (!mb.awakened) { mb.awakened = true; Call(mb, "Awake", null); }
            if (mb._enabled && !mb.notified && !mb.destroyed && mb.go.activeInHierarchy) { mb.notified = true; Call(mb, "OnEnable", null); }
        }
        internal static void Wake(GameObject g)
        {
            if (suspend > 0 || g.destroyed || !g.inScene || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb) WakeOne(mb);
            foreach (var ch in g._transform.children.ToArray()) Wake(ch.go);
        }
        /// <summary>Deactivation: OnDisable, and the object's coroutines and sounds stop.</summary>
        internal static void Sleep(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.notified) { mb.notified = false; Call(mb, "OnDisable", null); }
                    StopCoroutines(mb, _ => true);
                }
                else if (c is AudioSource a) a.Stop();
            }
            foreach (var ch in g._transform.children.ToArray()) Sleep(ch.go);
        }
        internal static void ActiveChanged(GameObject g, bool nowActive) { if (nowActive) Wake(g); else Sleep(g); }
        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb._enabled) WakeOne(mb);
            else if (mb.notified) { mb.notified = false; Call(mb, "OnDisable", null); }
        }

        // ---- destroy ----
        static readonly List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
        internal static void QueueDestroy(Object o, float t) => pendingDestroy.Add((o, Time._time + t));
        static void RunDestroys()
        {
            if (pendingDestroy.Count == 0) return;
            double now = Time._time + 1e-6;
            var due = pendingDestroy.FindAll(p => p.due <= now);
            pendingDestroy.RemoveAll(p => p.due <= now);
            foreach (var (o, _) in due) if (!Object.IsNull(o)) o.DestroyNow();
        }

        internal static void DestroyGameObject(GameObject g)
        {
            if (g.destroyed) return;
            if (g.inScene && g.activeInHierarchy) Sleep(g);
            NotifyDestroy(g);
            g._transform._parent?.children.Remove(g._transform);
            MarkDestroyed(g);
            scene.RemoveAll(x => x.destroyed);
        }
        static void NotifyDestroy(GameObject g)
        {
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb && mb.awakened && !mb.destroyed) Call(mb, "OnDestroy", null);
            foreach (var ch in g._transform.children.ToArray()) NotifyDestroy(ch.go);
        }
        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var ch in g._transform.children) MarkDestroyed(ch.go);
        }
        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.notified) { mb.notified = false; Call(mb, "OnDisable", null); }
                if (mb.awakened) Call(mb, "OnDestroy", null);
                StopCoroutines(mb, _ => true);
            }
            c.destroyed = true;
            c.go?.components.Remove(c);
        }

        // ---- Invoke / InvokeRepeating on scaled time ----
        sealed class InvokeEntry
        {
            internal MonoBehaviour mb;
            internal string name;
            internal double due;
            internal float rate;
            internal int frame;
            internal bool dead;
        }
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate) =>
            invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time._time + time, rate = rate, frame = Time.frameCount });
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (var e in invokes) if (ReferenceEquals(e.mb, mb) && (name == null || e.name == name)) e.dead = true;
        }
        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                if (e.dead) continue;
                if (Object.IsNull(e.mb)) { e.dead = true; continue; }
                if (e.frame >= Time.frameCount || Time._time < e.due - 1e-6) continue;
                if (e.rate < 0f) e.dead = true; else e.due += e.rate;
                // When there is no parameterless method, a one-parameter one is called with null
                // here; Unity's Invoke calls only parameterless methods.
                if (!Call(e.mb, e.name, null))
                {
                    Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
                    e.dead = true;
                }
            }
            invokes.RemoveAll(e => e.dead);
        }

        // ---- coroutines ----
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the routine at once up to its first yield, then resumes it in the frames as its yields ask.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (mb.destroyed || (mb.go != null && !mb.go.activeInHierarchy))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine, method = method };
            coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (var c in coroutines) if (ReferenceEquals(c.owner, mb) && which(c)) c.done = true;
        }

        /// <summary>Resumes c; when it ends, the coroutines waiting on it go on in the same frame.</summary>
        static void Step(Coroutine c)
        {
            Advance(c);
            if (c.done)
                foreach (var w in coroutines.ToArray())
                    if (!w.done && w.kind == 3 && w.wait == c) Step(w);
        }
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (Object.IsNull(c.owner)) { c.done = true; return; }
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { c.done = true; Report(e); return; }
                if (!more) { c.done = true; return; }
                c.frame = Time.frameCount;
                c.wait = null;
                switch (c.routine.Current)
                {
                    case WaitForSeconds w: c.kind = 1; c.until = Time._time + w.seconds; return;
                    case WaitForEndOfFrame _: c.kind = 2; return;
                    case Coroutine other:
                        if (other.done) continue;
                        c.kind = 3; c.wait = other; return;
                    case IEnumerator nested:
                        var n = StartCoroutine(c.owner, nested, null);
                        if (n == null || n.done) continue;
                        c.kind = 3; c.wait = n; return;
                    case AsyncOperation op: c.kind = 4; c.wait = op; return;
                    default: c.kind = 0; return;
                }
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                bool ready;
                if (endOfFrame) ready = c.kind == 2;
                else switch (c.kind)
                    {
                        case 0: ready = c.frame < Time.frameCount; break;
                        case 1: ready = c.frame < Time.frameCount && Time._time >= c.until - 1e-6; break;
                        case 3: ready = ((Coroutine)c.wait).done; break;
                        case 4: ready = ((AsyncOperation)c.wait).isDone && c.frame < Time.frameCount; break;
                        default: ready = false; break;
                    }
                if (ready) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
