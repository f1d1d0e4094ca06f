// Stand-in for the Unity player loop: lifecycle messages, coroutines, Invoke timers, deferred destroy and object copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();

        // Stand-in components that change over time (agents, fades) step here each frame.
        internal interface ITicking { void Tick(); }

        internal class Routine
        {
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal object wait;
            internal float waitUntil;
            internal bool done;
            internal Coroutine handle;
        }

        internal class Timer
        {
            internal string method;
            internal float at;
            internal float rate;
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            pendingDestroy.Clear();
            awoken.Clear();
            started.Clear();
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found)) methods[(type, name)] = found = Lookup(type, name);
            return found;
        }

        static MethodInfo Lookup(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        internal static void Call(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            object result;
            // An exception thrown inside a message is rethrown with its own stack trace and ends
            // the rest of the frame; Unity logs an exception from a script message and goes on
            // with the other scripts.
            try { result = m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine && c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Start(mb, routine);
        }

        // Awake (once) and OnEnable for a component whose object has become active.
        internal static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (awoken.Add(c)) Call(c, "Awake");
            if (c is Behaviour b && b.enabled && b.gameObject.activeInHierarchy && !c.destroyed) Enable(b);
        }

        internal static void Enable(Behaviour b) { Call(b, "OnEnable"); }
        internal static void Disable(Behaviour b) { Call(b, "OnDisable"); }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) if (go.activeInHierarchy) Wake(c);
            foreach (Transform child in go.transform.children.ToList()) if (child.gameObject.active) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) if (child.gameObject.active) Deactivate(child.gameObject);
            foreach (Component c in go.components.ToList())
            {
                if (c is Behaviour b && b.enabled && awoken.Contains(c)) Disable(b);
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine();
            r.handle = new Coroutine { routine = r };
            r.stack.Push(body);
            owner.routines.Add(r);
            Advance(r);
            return r.handle;
        }

        static bool Ready(Routine r)
        {
            switch (r.wait)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= r.waitUntil;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= r.waitUntil;
                case WaitUntil w: return w.predicate();
                case WaitWhile w: return !w.predicate();
                case Coroutine c: return c.routine.done;
                // Any other yielded value, such as WaitForFixedUpdate, resumes at the next routine
                // pass, which runs after Update; Unity resumes WaitForFixedUpdate after the fixed
                // step.
                default: return true;
            }
        }

        // Runs a coroutine to its next yield.
        static void Advance(Routine r)
        {
            while (!r.done && r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                object y = top.Current;
                r.wait = y;
                if (y is WaitForSeconds ws) r.waitUntil = Time.time + ws.seconds;
                else if (y is WaitForSecondsRealtime wr) r.waitUntil = Time.realtimeSinceStartup + wr.seconds;
                else if (y is IEnumerator nested) { r.stack.Push(nested); r.wait = null; continue; }
                else if (y is WaitUntil || y is WaitWhile) { if (Ready(r)) continue; }
                return;
            }
            r.done = true;
        }

        static void RunRoutines(MonoBehaviour mb, bool endOfFrame)
        {
            foreach (Routine r in mb.routines.ToList())
            {
                if (r.done || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                if ((r.wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (Ready(r)) Advance(r);
            }
            mb.routines.RemoveAll(x => x.done);
        }

        static void RunTimers(MonoBehaviour mb)
        {
            foreach (Timer t in mb.timers.ToList())
            {
                if (!mb.timers.Contains(t) || Time.time < t.at || mb.destroyed) continue;
                if (t.rate > 0) t.at += t.rate; else mb.timers.Remove(t);
                Call(mb, t.method);
            }
        }

        static List<MonoBehaviour> Running()
        {
            return Live().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        // One frame in Unity's order.
        internal static void Frame()
        {
            foreach (MonoBehaviour mb in Running())
                if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy && started.Add(mb)) Call(mb, "Start");
            // No fixed step runs while the game is paused.
            if (Time.timeScale > 0)
            {
                // FixedUpdate and the physics step run exactly once per frame, whatever the
                // frame's length; Unity runs them once for each fixed time step that has passed,
                // which can be zero or several times.
                foreach (MonoBehaviour mb in Running()) if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "FixedUpdate");
                Host.Physics();
            }
            foreach (MonoBehaviour mb in Running()) if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            // Invoke timers run on inactive objects too; coroutines stop with their object.
            foreach (MonoBehaviour mb in Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) RunTimers(mb);
            foreach (MonoBehaviour mb in Running()) RunRoutines(mb, false);
            foreach (GameObject go in Live().Where(g => g.activeInHierarchy))
                foreach (ITicking t in go.components.OfType<ITicking>().ToList()) t.Tick();
            foreach (MonoBehaviour mb in Running()) if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "LateUpdate");
            foreach (MonoBehaviour mb in Running()) RunRoutines(mb, true);
            foreach (var d in pendingDestroy.Where(d => d.at <= Time.time).ToList())
            {
                pendingDestroy.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) { pendingDestroy.Add((obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Component c in go.components.ToList()) { if (awoken.Contains(c)) Call(c, "OnDestroy"); c.destroyed = true; }
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && awoken.Contains(c)) Disable(b);
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (awoken.Contains(c)) Call(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // Unity's scene change: every object not kept by DontDestroyOnLoad goes.
        internal static void Unload()
        {
            foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.keepOnLoad)) DestroyNow(go);
            pendingDestroy.RemoveAll(d => d.obj.destroyed);
        }

        // Instantiate: copies the object with its children and components; references into the copied
        // hierarchy point into the copy.
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            // Anything that is neither a GameObject nor a component, such as a Material, comes
            // back as the same instance; Unity's Instantiate returns a new copy of it.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            bool active = copy.active;
            copy.active = false;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.active = active;
            copy.name = source.name + "(Clone)";
            if (copy.activeInHierarchy) Activate(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = false };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
                cc.active = child.gameObject.active;
            }
            go.active = source.active;
            return go;
        }

        // A serialized list is copied, its references into the copied hierarchy pointing into the copy.
        static IList CopyList(IList from, IList to, Dictionary<Object, Object> map)
        {
            for (int i = 0; i < from.Count; i++)
            {
                object e = from[i] is Object o && map.TryGetValue(o, out Object m) ? m : from[i];
                if (to is Array) to[i] = e; else to.Add(e);
            }
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform tf)
            {
                var tt = (Transform)to;
                tt.localPosition = tf.localPosition;
                tt.localRotation = tf.localRotation;
                tt.localScale = tf.localScale;
                return;
            }
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field except readonly ones is copied, including private
                    // fields that are not serialized, and a dictionary or other class instance is
                    // shared with the original rather than copied. Unity's Instantiate copies only
                    // serialized fields, copies instances of serializable classes by value and
                    // leaves other fields at their initializers.
                    if (f.IsInitOnly || f.Name == "<gameObject>k__BackingField") continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is Array arr) v = CopyList(arr, (IList)arr.Clone(), map);
                    else if (v is IList list && v.GetType().IsGenericType) v = CopyList(list, (IList)Activator.CreateInstance(v.GetType()), map);
                    f.SetValue(to, v);
                }
            }
        }
    }
}
