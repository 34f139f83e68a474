// Stand-in for Unity's engine (UnityEngine): the player loop Unity runs. Scenes, frames, lifecycle messages, coroutines,
// instantiation and destruction; the host registers the scenes and calls Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the simulated player loop. The host registers scene build callbacks and loads one, then
    /// calls Step once per frame. Each Step runs Start for behaviours not yet started, one physics
    /// simulation, Update, coroutines, animators, LateUpdate and the visibility check. It then ends
    /// the frame with queued destructions and any pending scene load. Lifecycle messages are found
    /// by reflection, by name up the class chain to MonoBehaviour, and cached per type. Objects
    /// created while a scene callback or a clone runs are woken only afterwards, so references
    /// between them are already in place when Awake runs. Destroying an object first retires each
    /// of its components with OnDisable, OnDestroy and stopped coroutines, and only then marks the
    /// subtree destroyed.
    /// </summary>
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static bool quitRequested;
        internal static int frame;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool building;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static int pendingScene = -1;
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

        public static void Print(string line) { Out.WriteLine(line); }

        /// <summary>The object's name, with #n when several objects in the scene share it or it is a copy.</summary>
        internal static string Label(GameObject g)
        {
            var same = objects.Where(o => o.name == g.name && !o.IsPrefab).ToList();
            return same.Count > 1 || g.name.EndsWith("(Clone)") ? g.name + "#" + (same.IndexOf(g) + 1) : g.name;
        }

        /// <summary>Prints a change of the picture an object shows.</summary>
        internal static Sprite ShowSprite(GameObject go, Sprite old, Sprite now)
        {
            if (now != old && !building && !go.IsPrefab) Print("[sprite] " + Label(go) + ": " + (now == null ? "none" : now.name));
            return now;
        }

        public static void RegisterScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

        /// <summary>Keeps go out of every scene: no messages, kept across loads; Instantiate copies it into the scene.</summary>
        public static void MakePrefab(GameObject go) { go.isPrefab = true; }

        /// <summary>Forgets every object and all loop state, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); delayed.Clear(); pendingDestroy.Clear();
            Physics2D.Clear();
            pendingScene = -1; frame = 0; quitRequested = false;
            Time.Reset(); Input.Reset();
        }

        public static void LoadSceneNow(int index)
        {
            pendingScene = -1;
            if (!scenes.TryGetValue(index, out var scene))
            {
                Print("[error] Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.persistent && !g.isPrefab) DestroyNow(g);
            Application.loadedLevel = index;
            Print("[scene] " + index + " " + scene.Key);
            int first = objects.Count;
            building = true;
            try { scene.Value(); }
            finally { building = false; }
            foreach (var g in objects.Skip(first).ToArray())
                if (CanWake(g)) foreach (var c in g.components.ToArray()) Wake(c);
        }

        internal static void RequestScene(int index) { pendingScene = index; }

        /// <summary>One frame of 1/60 s: starts, physics, Update, coroutines, animation, LateUpdate, visibility, then
        /// destruction and scene loading at the end of the frame.</summary>
        public static void Step()
        {
            frame++;
            Time.Advance();
            Input.BeginFrame();
            RunStarts();
            // Physics runs exactly once per frame here, whereas Unity steps it on its fixed
            // timestep, which can be zero or several times in one frame.
            Physics2D.Simulate();
            ForEachLive("Update");
            foreach (var c in coroutines.ToArray())
                if (!c.done && frame > c.yieldFrame && Time.time >= c.resumeAt - 1e-4f) Advance(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var a in LiveComponents<Animator>()) a.Tick();
            ForEachLive("LateUpdate");
            Renderer.CheckVisibility();
            EndOfFrame();
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                var waiting = behaviours.Where(mb => Live(mb) && !mb.started).ToArray();
                if (waiting.Length == 0) return;
                foreach (var mb in waiting)
                    if (Live(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
            }
        }

        static void ForEachLive(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.started && Live(mb)) Call(mb, message);
        }

        static void EndOfFrame()
        {
            foreach (var d in delayed.ToArray())
                if (d.Value <= Time.time + 1e-4f) { delayed.Remove(d); pendingDestroy.Add(d.Key); }
            while (pendingDestroy.Count > 0)
            {
                var o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene >= 0) LoadSceneNow(pendingScene);
        }

        internal static bool Live(Behaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && !b.gameObject.pendingDestroy && b.gameObject.activeInHierarchy && !b.gameObject.IsPrefab;
        }

        internal static IEnumerable<T> LiveComponents<T>() where T : Component
        {
            foreach (var g in objects.ToArray())
            {
                if (g.destroyed || g.pendingDestroy || !g.activeInHierarchy || g.IsPrefab) continue;
                foreach (var c in g.components.ToArray())
                    if (c is T t && !c.destroyed && (!(c is Behaviour b) || b.enabled)) yield return t;
            }
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static bool CanWake(GameObject g) { return !building && !g.IsPrefab && g.activeInHierarchy; }

        /// <summary>Awake once, then OnEnable when enabled; an Animator starts over in its default state.</summary>
        internal static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
            }
            else if (c is Animator a) a.Rebind();
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled) Call(mb, "OnDisable");
                    StopCoroutines(mb);
                }
        }

        internal static void Subtree(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (var child in g.transform.children.ToArray()) Subtree(child.gameObject, into);
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            if (methodCache.TryGetValue(key, out var found)) return found;
            found = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var declared = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
                if (declared.Length > 0) { found = declared; break; }
            }
            methodCache[key] = found;
            return found;
        }

        internal static MethodInfo FindEventMethod(Type type, string name)
        {
            return Methods(type, name).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
        }

        /// <summary>Calls a lifecycle message by name (most-derived declaration, any access); an IEnumerator result
        /// runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string name)
        {
            Invoke(mb, name, null, false, true, out _);
        }

        /// <summary>Calls name on mb with value when the method takes one parameter. Returns whether a method was found.</summary>
        internal static bool Invoke(MonoBehaviour mb, string name, object value, bool hasValue, bool runCoroutine, out object result)
        {
            result = null;
            var methods = Methods(mb.GetType(), name);
            if (methods.Length == 0) return false;
            var m = methods.FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? methods[0];
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(value, ps[0].ParameterType) };
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            if (runCoroutine && result is IEnumerator routine) mb.StartCoroutine(routine);
            return true;
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void LogException(Exception e)
        {
            Print("[error] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (c.stopped || c.owner.destroyed) { c.done = true; return; }
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more || c.stopped) { c.done = true; return; }
            c.yieldFrame = frame;
            // Anything yielded other than WaitForSeconds resumes the routine on the next frame,
            // including a nested IEnumerator or Coroutine and WaitForEndOfFrame. Unity would
            // instead wait for a nested routine to finish, and would resume after
            // WaitForEndOfFrame at the end of the same frame.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines)
                if (c.owner == (object)owner) c.stopped = true;
        }

        // ---- destruction ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0f) { delayed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); return; }
            if (obj is GameObject g) g.pendingDestroy = true;
            pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                var all = new List<GameObject>();
                Subtree(g, all);
                foreach (var x in all)
                    foreach (var c in x.components.ToArray()) Retire(c, x.activeInHierarchy);
                foreach (var x in all)
                {
                    x.destroyed = true;
                    foreach (var c in x.components) c.destroyed = true;
                    objects.Remove(x);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                Retire(c, c.gameObject.activeInHierarchy);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void Retire(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken)
                {
                    if (mb.enabled && active) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                StopCoroutines(mb);
                behaviours.Remove(mb);
            }
        }

        // ---- instantiation ----

        /// <summary>Copies the whole hierarchy with its public and [SerializeField] fields; references that lead inside the
        /// original point at their copies. The copy is active and in the scene, even when the original is a prefab.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var sources = new List<GameObject>();
            Subtree(src, sources);
            var copies = new List<GameObject>();
            bool wasBuilding = building;
            building = true;
            try
            {
                foreach (var g in sources)
                {
                    var copy = new GameObject(g == src ? g.name + "(Clone)" : g.name) { tag = g.tag, layer = g.layer };
                    copy.active = g.active;
                    map[g] = copy;
                    map[g.transform] = copy.transform;
                    copies.Add(copy);
                }
                foreach (var g in sources)
                {
                    var copy = (GameObject)map[g];
                    if (g != src) copy.transform.SetParent((Transform)map[g.transform.parent], false);
                    foreach (var c in g.components)
                    {
                        if (c is Transform || c.destroyed) continue;
                        var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                        copy.Attach(cc);
                        map[c] = cc;
                    }
                }
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
                var root = ((GameObject)map[src]).transform;
                root.position = position ?? src.transform.position;
                root.rotation = rotation ?? src.transform.rotation;
            }
            finally { building = wasBuilding; }
            foreach (var g in copies)
                if (CanWake(g)) foreach (var c in g.components.ToArray()) Wake(c);
            return (Object)map[original];
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        f.SetValue(dst, MapValue(f.GetValue(src), map));
        }

        static object MapValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            // Any other reference is shared with the original, such as a plain class object or a
            // Dictionary in a public field. Unity would deep-copy a [Serializable] class and would
            // not copy a Dictionary at all, so the clone would keep its own initial value.
            return value;
        }
    }
}
