// Stand-in for the game engine: the host-facing part (frames, scenes, prefabs, a fresh start) and
// the lifecycle of objects (messages, copies, destruction). No rendering and no real-time waiting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A host drives the imitation world through Engine: it registers scenes and resources, loads a
    /// scene, then runs fixed-length frames, each doing queued Starts, FixedUpdates with physics,
    /// Update, Invokes, coroutines, due destructions and any requested scene switch, in that order;
    /// all object lists and clocks are static and shared with the other stub files.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        /// <summary>The live scene objects in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.ToArray();
        internal static List<Component> components = new List<Component>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static bool buildingPrefab;
        internal static double time, fixedTime, unscaledTime;
        internal static int frameCount;
        static int? pendingScene;
        internal static int loadedScene = -1;
        internal static bool unloading;
        /// <summary>Counts the scenes loaded; the host compares it to see whether a command loaded one.</summary>
        public static int ScenesLoaded { get; private set; }

        /// <summary>Screen size in pixels, used by the camera's mapping.</summary>
        public static float ScreenWidth = 1920, ScreenHeight = 1080;
        /// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
        public static bool QuitRequested;
        /// <summary>Where PlayerPrefs and the save files live.</summary>
        public static string PersistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "DungeonGame");

        /// <summary>Forgets every object, scene, prefab link, time and input: a new, empty world.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            components = new List<Component>();
            behaviours = new List<MonoBehaviour>();
            pendingStart = new List<MonoBehaviour>();
            pendingDestroy = new List<(Object, double)>();
            scenes.Clear();
            resources.Clear();
            time = fixedTime = unscaledTime = 0;
            frameCount = 0;
            Time.timeScale = 1;
            pendingScene = null;
            loadedScene = -1;
            QuitRequested = false;
            Input.Reset();
            Physics2D.Reset();
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);
        public static void RegisterResource(string path, Object obj) => resources[path] = obj;

        /// <summary>Builds a GameObject kept outside every scene: no messages, never found by tag.</summary>
        public static GameObject MakePrefab(Func<GameObject> build)
        {
            bool before = buildingPrefab;
            buildingPrefab = true;
            try { return build(); }
            finally { buildingPrefab = before; }
        }

        /// <summary>Loads a scene at once, as the engine does when the program starts.</summary>
        public static void LoadScene(int buildIndex)
        {
            pendingScene = null;
            SwitchScene(buildIndex);
        }

        internal static string SceneName(int index) => scenes.TryGetValue(index, out var s) ? s.name : "";
        internal static void RequestScene(int index) => pendingScene = index;
        internal static void RequestScene(string name)
        {
            foreach (var kv in scenes)
            {
                if (kv.Value.name == name) { pendingScene = kv.Key; return; }
            }
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) RunFrame();
        }

        /// <summary>Runs frames for this many seconds of unscaled time.</summary>
        public static void RunSeconds(float seconds) => RunFrames(Math.Max(1, (int)Math.Round(seconds / FrameTime)));

        public static void RunFrame()
        {
            frameCount++;
            unscaledTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            Input.BeginFrame();
            RunStarts();
            float frameDelta = Time.deltaTime;
            while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                ForEachStarted("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
            ForEachStarted("Update");
            RunInvokes();
            RunRoutines();
            RunDestroys();
            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                SwitchScene(index);
            }
        }

        static void SwitchScene(int index)
        {
            unloading = true;
            for (int round = 0; round < 5; round++)
            {
                var doomed = objects.Where(o => o.transform.parent == null && !o.dontDestroy).ToList();
                if (doomed.Count == 0) break;
                foreach (GameObject o in doomed) DestroyNow(o);
            }
            unloading = false;
            pendingDestroy.RemoveAll(p => p.obj.destroyed);
            loadedScene = index;
            ScenesLoaded++;
            // An index that was never registered throws KeyNotFoundException here, after the old
            // scene is already gone; Unity logs an error and keeps the current scene.
            scenes[index].build();
        }

        static void RunStarts()
        {
            for (int round = 0; round < 10 && pendingStart.Count > 0; round++)
            {
                var list = pendingStart;
                pendingStart = new List<MonoBehaviour>();
                foreach (MonoBehaviour mb in list)
                {
                    mb.startQueued = false;
                    if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        static void ForEachStarted(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, message);
            }
        }

        static void RunInvokes()
        {
            for (int guard = 0; guard < 10000; guard++)
            {
                MonoBehaviour owner = null;
                MonoBehaviour.Invocation next = null;
                foreach (MonoBehaviour mb in behaviours)
                {
                    foreach (var inv in mb.invokes)
                    {
                        if (inv.due <= time + 1e-6 && (next == null || inv.due < next.due)) { next = inv; owner = mb; }
                    }
                }
                if (next == null) return;
                if (next.rate > 0) next.due += next.rate;
                else owner.invokes.Remove(next);
                Call(owner, next.method);
            }
        }

        static void RunRoutines()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                // A routine whose object is inactive is only paused here and resumes on
                // reactivation; Unity stops coroutines when their GameObject is deactivated.
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                foreach (var r in mb.routines.ToArray())
                {
                    if (r.resumeAt <= time + 1e-6 && r.frame < frameCount) Step(mb, r);
                }
            }
        }

        internal static void Step(MonoBehaviour mb, MonoBehaviour.Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
            if (!more) { mb.routines.Remove(r); return; }
            r.frame = frameCount;
            // Any yielded value other than WaitForSeconds, including a Coroutine or
            // WaitForEndOfFrame, resumes on the next frame here; Unity waits for a yielded
            // coroutine to finish.
            r.resumeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : time;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed) return;
            pendingDestroy.Add((obj, time + delay));
        }

        static void RunDestroys()
        {
            var due = pendingDestroy.Where(p => p.at <= time + 1e-6).ToList();
            pendingDestroy.RemoveAll(p => p.at <= time + 1e-6);
            foreach (var p in due) DestroyNow(p.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all)
                {
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) Farewell(mb);
                }
                go.transform.parentField?.children.Remove(go.transform);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components) Forget(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) Farewell(mb);
                // A Transform is removed here like any other component; Unity refuses to destroy a
                // GameObject's Transform and logs an error.
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, into);
        }

        static void Farewell(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.awoken) return;
            if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
            Call(mb, "OnDestroy");
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                mb.invokes.Clear();
                mb.routines.Clear();
            }
        }

        internal static Component Attach(GameObject go, Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = go;
            go.components.Add(c);
            if (!go.isPrefab)
            {
                components.Add(c);
                if (c is MonoBehaviour mb) behaviours.Add(mb);
            }
            return c;
        }

        /// <summary>Awake once, then OnEnable and a Start before the next Update while enabled.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (!mb.isActiveAndEnabled || mb.destroyed) return;
            Call(mb, "OnEnable");
            if (!mb.started && !mb.startQueued)
            {
                mb.startQueued = true;
                pendingStart.Add(mb);
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
            foreach (Transform t in go.transform.children.ToArray())
            {
                if (t.gameObject.activeSelf) Activate(t.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            }
            foreach (Transform t in go.transform.children.ToArray())
            {
                if (t.gameObject.activeSelf) Deactivate(t.gameObject);
            }
        }

        /// <summary>Calls a message by name, public or private; an exception is printed and the game goes on.</summary>
        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name, args.Length), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= args.Length);
                }
                methods[(type, name, args.Length)] = m;
            }
            if (m == null) return false;
            try
            {
                // A message method returning IEnumerator, such as IEnumerator Start, is called but
                // its enumerator is dropped, so no line of its body runs; Unity runs it as a
                // coroutine.
                m.Invoke(mb, args.Take(m.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component src, Component dst)>();
            GameObject root = CopyObject(srcRoot, srcRoot, map, pairs);
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            if (parent != null)
            {
                root.transform.parentField = parent;
                parent.children.Add(root.transform);
            }
            else if (!position.HasValue)
            {
                root.transform.localPosition = srcRoot.transform.position;
                root.transform.localRotation = srcRoot.transform.rotation;
            }
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (!root.isPrefab && root.activeInHierarchy) Activate(root);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static GameObject CopyObject(GameObject src, GameObject srcRoot, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src == srcRoot ? src.name + "(Clone)" : src.name, buildingPrefab, src.transform.GetType());
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfField = src.activeSelfField;
            map[src] = dst;
            map[src.transform] = dst.transform;
            pairs.Add((src.transform, dst.transform));
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component dc = Attach(dst, c.GetType());
                map[c] = dc;
                pairs.Add((c, dc));
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                GameObject d = CopyObject(child.gameObject, srcRoot, map, pairs);
                d.transform.parentField = dst.transform;
                dst.transform.children.Add(d.transform);
            }
            return dst;
        }

        static readonly Assembly engineAssembly = typeof(Engine).Assembly;

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabledField = b.enabledField;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == engineAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Outside this assembly only public fields are copied, so private fields
                    // marked SerializeField keep their constructor values in the clone, where
                    // Unity copies them.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || (!engineType && !f.IsPublic)) continue;
                    if (CloneValue(f.GetValue(src), map, out object value)) f.SetValue(dst, value);
                }
            }
        }

        /// <summary>Objects inside the copy point at their copies; lists, arrays and serializable values are copied.</summary>
        static bool CloneValue(object v, Dictionary<Object, Object> map, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o)
            {
                if (map.TryGetValue(o, out Object mapped)) result = mapped;
                return true;
            }
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    CloneValue(a.GetValue(i), map, out object e);
                    copy.SetValue(e, i);
                }
                result = copy;
                return true;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                {
                    CloneValue(item, map, out object e);
                    list.Add(e);
                }
                result = list;
                return true;
            }
            // Only public fields of a Serializable class are copied here, and a null field of such
            // a class stays null; Unity's serializer also copies its private serialized fields and
            // gives a null one a new instance.
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly)
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (CloneValue(f.GetValue(v), map, out object e)) f.SetValue(copy, e);
                }
                result = copy;
                return true;
            }
            return false;
        }
    }
}
