// Stand-in for the Unity 4 engine: the player loop. It keeps the scene, calls the scripts'
// messages by name (Awake, Start, Update, OnGUI, OnDestroy, ...), runs Invoke and coroutines,
// destroys at the end of the frame, loads scenes and prefabs from the plain lists in Assets/,
// and runs frames on a fixed step of simulated time. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Real seconds per frame.</summary>
        public const float step = 1f / 30f;
        /// <summary>The Assets folder: Resources/, Scenes/ and StreamingAssets/.</summary>
        public static string assetsPath = "Assets";
        /// <summary>Application.dataPath: the Assets folder unless the host names a package.</summary>
        public static string dataPath;
        public static string persistentDataPath = ".";
        public static bool quitRequested;
        public static int frameCount;
        /// <summary>Script exceptions printed so far.</summary>
        public static int exceptions;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        internal static string pendingLevel;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>Empties the scene and the clock; used by a host before it starts a game.</summary>
        public static void reset(string assets, string save)
        {
            clearScene();
            behaviours.Clear(); invokes.Clear(); routines.Clear(); destroyQueue.Clear();
            pendingLevel = null;
            quitRequested = false;
            frameCount = 0;
            exceptions = 0;
            assetsPath = assets;
            dataPath = assets;
            persistentDataPath = save;
            Time.reset();
            // Every reset seeds Random with 1, so each run repeats its random numbers; Unity picks
            // a different seed at each launch.
            Random.seed = 1;
            Input.reset();
            Resources.cache.Clear();
            GUI.reset();
            Application.loadedLevelName = "";
        }

        /// <summary>Runs frames for the given seconds of game time, or until the game quits.</summary>
        public static void run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-4f && !quitRequested) frame();
        }

        public static void frame()
        {
            frameCount++;
            // Each frame moves the clock by exactly step, 1/30 s at a timeScale of 1, whereas
            // Unity's frame time follows the real frame.
            Time.advance(step);
            Input.beginFrame();
            Behaviour[] snapshot = behaviours.ToArray();
            foreach (Behaviour b in snapshot)
            {
                if (b.destroyed || !b.awoken || b.started || !b.enabled || !b.go.activeInHierarchy) continue;
                b.started = true;
                IEnumerator routine = send(b, "Start") as IEnumerator;
                if (routine != null) startCoroutine((MonoBehaviour)b, routine, null);
            }
            // FixedUpdate runs once per frame here, just before Update; Unity runs it zero or more
            // times per frame on its own fixed timestep.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (Behaviour b in snapshot) if (running(b)) send(b, message);
            runInvokes();
            runRoutines(false);
            GUI.reset();
            // OnGUI is called once per frame here; Unity calls it once for each GUI event, such as
            // a layout pass and a repaint.
            foreach (Behaviour b in snapshot) if (running(b)) send(b, "OnGUI");
            GUI.mouseClicked = null;
            runRoutines(true);
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                destroyNow(o);
            }
            behaviours.RemoveAll(b => b.destroyed);
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                loadLevel(level);
            }
        }

        static bool running(Behaviour b) { return !b.destroyed && b.started && b.enabled && b.go.activeInHierarchy; }

        // ---------------------------------------------------------------- messages

        static MethodInfo method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message by name if the component has it; an exception is printed and the frame goes on.</summary>
        internal static object send(Component c, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = method(c.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { hasArg ? arg : null } : null);
            }
            catch (TargetInvocationException e)
            {
                logException(e.InnerException);
                return null;
            }
        }

        internal static void logException(Exception e)
        {
            exceptions++;
            Console.WriteLine("Exception: " + e);
        }

        internal static void sendMessage(GameObject g, string name, object arg, bool hasArg)
        {
            foreach (Component c in g.components.ToArray()) if (!c.destroyed) send(c, name, arg, hasArg);
        }

        // ---------------------------------------------------------------- objects

        /// <summary>Every scene object, depth first from the roots; only active ones unless asked.</summary>
        internal static List<GameObject> sceneObjects(bool includeInactive = false)
        {
            List<GameObject> all = new List<GameObject>();
            foreach (Transform t in roots.ToArray()) walk(t, all, includeInactive);
            return all;
        }
        static void walk(Transform t, List<GameObject> all, bool includeInactive)
        {
            if (t.destroyed || (!includeInactive && !t.go.mActive)) return;
            all.Add(t.go);
            foreach (Transform c in t.mChildren.ToArray()) walk(c, all, includeInactive);
        }

        internal static Component addComponent(GameObject g, Type type, bool wake)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = g;
            g.components.Add(c);
            if (g.inScene && c is Behaviour) behaviours.Add((Behaviour)c);
            if (wake && g.activeInHierarchy) awake(c);
            return c;
        }

        static void awake(Component c)
        {
            c.awoken = true;
            send(c, "Awake");
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !b.destroyed && b.go.activeInHierarchy) send(b, "OnEnable");
        }

        internal static void activationChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (!was && now) activate(g);
            else if (was && !now) deactivate(g);
        }

        static void activate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
            {
                if (c.destroyed || !g.activeInHierarchy) continue;
                if (!c.awoken) awake(c);
                else if (c is Behaviour && ((Behaviour)c).enabled) send(c, "OnEnable");
            }
            foreach (Transform t in g.mTransform.mChildren.ToArray()) activate(t.go);
        }

        /// <summary>Unity stops the coroutines of an object that goes inactive.</summary>
        static void deactivate(GameObject g)
        {
            if (!g.mActive && g.activeChain) return;
            foreach (Component c in g.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.destroyed || !b.awoken) continue;
                if (b.enabled) send(b, "OnDisable");
                foreach (Routine r in routines) if (ReferenceEquals(r.owner, b)) r.done = true;
            }
            foreach (Transform t in g.mTransform.mChildren.ToArray()) if (t.go.mActive) deactivate(t.go);
        }

        internal static Object instantiate(Object original, bool wake)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject source = comp != null ? comp.go : original as GameObject;
            if (source == null) return original;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = cloneTree(source, null, true, map);
            clone.name = source.name + "(Clone)";
            if (wake) activate(clone);
            return comp != null ? (Object)map[comp] : clone;
        }

        /// <summary>Copies a hierarchy with its components' public and serialized fields; references
        /// into the copied hierarchy point at the copies.</summary>
        internal static GameObject cloneTree(GameObject src, Transform parent, bool scene, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, scene);
            g.tag = src.tag;
            g.mActive = src.mActive;
            if (parent != null) g.mTransform.setParent(parent, false);
            g.mTransform.localPosition = src.mTransform.localPosition;
            g.mTransform.localRotation = src.mTransform.localRotation;
            g.mTransform.localScale = src.mTransform.localScale;
            map[src] = g;
            map[src.mTransform] = g.mTransform;
            List<Component> pairs = new List<Component>();
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = addComponent(g, c.GetType(), false);
                map[c] = copy;
                pairs.Add(c);
            }
            foreach (Transform t in src.mTransform.mChildren) if (!t.destroyed) cloneTree(t.go, g.mTransform, scene, map);
            foreach (Component c in pairs) copyFields(c, (Component)map[c], map);
            return g;
        }

        static void copyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    object v = f.GetValue(src);
                    if (v == null || v is string || f.FieldType.IsValueType) f.SetValue(dst, v);
                    else if (v is Object) f.SetValue(dst, map.ContainsKey(v) ? map[v] : v);
                    else if (v is Array)
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++) a.SetValue(mapped(a.GetValue(i), map), i);
                        f.SetValue(dst, a);
                    }
                    else if (v is IList && f.FieldType.IsGenericType)
                    {
                        IList l = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object o in (IList)v) l.Add(mapped(o, map));
                        f.SetValue(dst, l);
                    }
                }
            }
        }
        static object mapped(object o, Dictionary<object, object> map) { return o != null && map.ContainsKey(o) ? map[o] : o; }

        internal static void destroy(Object o, bool now)
        {
            if ((object)o == null || o.destroyed) return;
            if (now) destroyNow(o);
            else if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        static void destroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            Component c = o as Component;
            if (g != null)
            {
                destroyTree(g);
                if (g.mTransform.mParent != null) g.mTransform.mParent.mChildren.Remove(g.mTransform);
                else roots.Remove(g.mTransform);
            }
            else if (c != null)
            {
                // Destroying a Transform on its own is silently ignored here; Unity refuses it
                // with an error message.
                if (c is Transform) return;
                // A component destroyed on its own gets OnDestroy but not OnDisable here, whereas
                // Unity sends an enabled, active behaviour OnDisable first. Whole objects going
                // through destroyTree do get OnDisable.
                destroyComponent(c);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void destroyTree(GameObject g)
        {
            if (g.destroyed) return;
            bool active = g.activeInHierarchy;
            foreach (Component c in g.components.ToArray())
            {
                if (active && c is Behaviour && ((Behaviour)c).enabled && c.awoken) send(c, "OnDisable");
                destroyComponent(c);
            }
            foreach (Transform t in g.mTransform.mChildren.ToArray()) destroyTree(t.go);
            g.destroyed = true;
        }

        static void destroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken && !(c is Transform)) send(c, "OnDestroy");
            c.destroyed = true;
            invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
            foreach (Routine r in routines) if (ReferenceEquals(r.owner, c)) r.done = true;
        }

        // ---------------------------------------------------------------- Invoke

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time, rate;
        }

        internal static void invoke(MonoBehaviour owner, string name, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = name, time = Time.time + time, rate = rate });
        }

        internal static void cancelInvoke(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (name == null || i.method == name));
        }

        internal static bool isInvoking(MonoBehaviour owner, string name)
        {
            return invokes.Exists(i => ReferenceEquals(i.owner, owner) && i.method == name);
        }

        static void runInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.time - 1e-4f) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate >= 0) i.time += Math.Max(i.rate, step);
                else invokes.Remove(i);
                send(i.owner, i.method);
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int frame;
            public float until = -1;
            public bool endOfFrame, done;
            public Routine waitFor;
        }

        /// <summary>Runs the routine to its first yield at once, as Unity does.</summary>
        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator e, string name)
        {
            Routine r = new Routine { owner = owner, name = name };
            if (e == null) return new Coroutine(r);
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                r.done = true;
                return new Coroutine(r);
            }
            r.stack.Push(e);
            routines.Add(r);
            advance(r);
            return new Coroutine(r);
        }

        internal static void stopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
                if (ReferenceEquals(r.owner, owner) && (name == null || r.name == name)) r.done = true;
        }

        static void advance(Routine r)
        {
            while (!r.done)
            {
                if (r.owner.destroyed) { r.done = true; return; }
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { logException(e); r.done = true; return; }
                if (r.done) return;
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) r.done = true;
                    continue;
                }
                object y = top.Current;
                r.frame = frameCount;
                r.until = -1;
                r.endOfFrame = y is WaitForEndOfFrame;
                r.waitFor = y is Coroutine ? ((Coroutine)y).routine : null;
                if (y is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)y).seconds;
                if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
                return;
            }
        }

        static void runRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done || r.endOfFrame != endOfFrame) continue;
                if (!endOfFrame && (r.frame >= frameCount || (r.waitFor != null && !r.waitFor.done) || Time.time < r.until - 1e-4f)) continue;
                advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        // ---------------------------------------------------------------- scenes and prefabs

        /// <summary>Destroys every root object, then builds Assets/Scenes/name.xml.</summary>
        public static void loadLevel(string name)
        {
            string file = Path.Combine(assetsPath, "Scenes", name + ".xml");
            if (!File.Exists(file))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded");
                return;
            }
            clearScene();
            invokes.Clear();
            routines.Clear();
            destroyQueue.Clear();
            Application.loadedLevelName = name;
            List<GameObject> built = new List<GameObject>();
            foreach (XElement e in XElement.Load(file).Elements("GameObject"))
            {
                GameObject g = (GameObject)instantiate(build(e), false);
                g.name = (string)e.Attribute("name") ?? g.name;
                built.Add(g);
            }
            foreach (GameObject g in built) activate(g);
        }

        /// <summary>Destroys every root object, and any that their OnDestroy makes.</summary>
        static void clearScene()
        {
            while (roots.Count > 0) foreach (Transform t in roots.ToArray()) destroyNow(t.go);
        }

        /// <summary>Builds a prefab asset (outside the scene) from its plain XML form.</summary>
        internal static GameObject build(XElement e)
        {
            GameObject g;
            string prefab = (string)e.Attribute("prefab");
            if (prefab != null)
            {
                GameObject asset = Resources.Load(prefab) as GameObject;
                if (asset == null) throw new FileNotFoundException("no prefab " + prefab);
                g = cloneTree(asset, null, false, new Dictionary<object, object>());
            }
            else g = new GameObject("GameObject", false);
            foreach (XAttribute a in e.Attributes())
            {
                string v = a.Value;
                switch (a.Name.LocalName)
                {
                    case "name": g.name = v; break;
                    case "tag": g.tag = v; break;
                    case "active": g.mActive = bool.Parse(v); break;
                    case "position": g.transform.localPosition = Vector3.parse(v); break;
                    case "scale": g.transform.localScale = Vector3.parse(v); break;
                    case "euler": g.transform.localEulerAngles = Vector3.parse(v); break;
                }
            }
            foreach (XElement child in e.Elements())
            {
                if (child.Name.LocalName == "GameObject")
                {
                    build(child).transform.setParent(g.transform, false);
                    continue;
                }
                Type type = findType(child.Name.LocalName);
                Component c = g.GetComponent(type);
                if (c == null || c.GetType() != type) c = addComponent(g, type, false);
                foreach (XAttribute a in child.Attributes()) setMember(c, a.Name.LocalName, a.Value);
            }
            return g;
        }

        static Type findType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in asm.GetTypes())
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t)) found = t;
            if (found == null) throw new TypeLoadException("no component type " + name);
            return types[name] = found;
        }

        static void setMember(object target, string name, string value)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, convert(value, f.FieldType)); return; }
                PropertyInfo p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, convert(value, p.PropertyType)); return; }
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        internal static object convert(string v, Type type)
        {
            if (type == typeof(string)) return v;
            if (type == typeof(bool)) return bool.Parse(v);
            if (type.IsEnum) return Enum.Parse(type, v);
            if (type == typeof(Vector3)) return Vector3.parse(v);
            if (type == typeof(Vector2)) return (Vector2)Vector3.parse(v);
            if (type == typeof(Color)) return Color.parse(v);
            return Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; }
        internal static void reset() { time = 0; deltaTime = 0; realtimeSinceStartup = 0; timeScale = 1; }
        internal static void advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
            // realtimeSinceStartup counts simulated steps, not wall-clock time, though, as in
            // Unity, timeScale does not scale it.
            realtimeSinceStartup += step;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static bool runInBackground { get; set; }
        public static string dataPath { get { return Engine.dataPath; } }
        public static string streamingAssetsPath { get { return Path.Combine(Engine.assetsPath, "StreamingAssets"); } }
        public static string persistentDataPath { get { return Engine.persistentDataPath; } }
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        /// <summary>
        /// Only raises quitRequested, which stops run before its next frame; a host that calls
        /// frame directly keeps going, unlike Unity, where the player exits.
        /// </summary>
        public static void Quit() { Engine.quitRequested = true; }
        /// <summary>
        /// Only prints the URL; unlike Unity, no browser is opened.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open URL " + url); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>path.xml is a prefab, path.png a texture, path.ogg an audio clip; null if none.</summary>
        public static Object Load(string path)
        {
            Object found;
            if (cache.TryGetValue(path, out found) && found != null) return found;
            string file = Path.Combine(Engine.assetsPath, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".xml")) found = Engine.build(XElement.Load(file + ".xml"));
            else if (File.Exists(file + ".png")) found = new Texture2D { name = name };
            else if (File.Exists(file + ".ogg")) found = new AudioClip { name = name };
            else return null;
            return cache[path] = found;
        }

        /// <summary>
        /// Unloads nothing: the Resources cache keeps every loaded asset, and the operation
        /// returned is a new AsyncOperation.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 960 by 640 whatever the host; Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
        /// <summary>
        /// Only stored here; unlike Unity, it does not change whether the device sleeps.
        /// </summary>
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum FullScreenMovieControlMode { Hidden = 3 }

    public static class Handheld
    {
        /// <summary>No screen here: no movie is shown.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return true; }
    }
}
