// Stand-in for Unity's runtime (UnityEngine.dll), not Unity itself: the player loop that Unity
// runs and the host's side of it. A host (the example, the tests) builds scenes and prefabs,
// steps frames, touches the screen and reads what the scripts showed, played and logged.
// Nothing is rendered, simulated or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Drawing
    {
        public Rect rect;
        public string text;
        public Texture texture;
        public float angle;
    }

    public static class Host
    {
        public const float FrameTime = 1f / 60f, FixedTime = 0.02f;

        // What a host reads: exceptions as Unity logs them, clips played, addresses opened, and
        // the labels and textures of the last OnGUI pass.
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Played = new List<string>();
        public static readonly List<string> OpenedURLs = new List<string>();
        public static readonly List<Drawing> Drawn = new List<Drawing>();
        public static bool QuitCalled;

        // What a host gives for the next frames: held keys, slider moves and grid picks by their
        // order in the OnGUI pass.
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        static readonly Dictionary<int, float> sliderMoves = new Dictionary<int, float>();
        static readonly Dictionary<int, int> gridPicks = new Dictionary<int, int>();
        internal static int sliderIndex, gridIndex;

        internal static readonly List<Touch> touches = new List<Touch>();
        internal static int buildingAsset, frame;
        static int building;
        static float fixedTime;
        static string pendingLevel;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<GameObject> pendingWake = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Reset()
        {
            foreach (var g in scene.ToList()) DestroyNow(g);
            foreach (var list in new IList[] { Log, Played, OpenedURLs, Drawn, touches, scene, pendingWake, pendingDestroy }) list.Clear();
            HeldKeys.Clear(); sliderMoves.Clear(); gridPicks.Clear(); builders.Clear(); resources.Clear();
            QuitCalled = false;
            frame = building = buildingAsset = 0;
            fixedTime = 0f;
            pendingLevel = null;
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = AudioListener.volume = 1f;
            Input.acceleration = Vector3.zero;
            Application.loadedLevelName = "";
            Application.systemLanguage = SystemLanguage.English;
            PlayerPrefs.DeleteAll();
        }

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        // Loads a scene at once, as Application.LoadLevel does at the end of a frame.
        public static void LoadScene(string name)
        {
            foreach (var g in scene.Where(g => g.transform.parent == null && !g.persistent).ToList()) DestroyNow(g);
            Application.loadedLevelName = name;
            Action build;
            if (builders.TryGetValue(name, out build)) Build(build);
        }

        // Objects made inside build are woken together afterwards, as a loaded scene is.
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            var woken = pendingWake.ToList();
            pendingWake.Clear();
            foreach (var g in woken) WakeOne(g);
        }

        // Objects made inside build are assets: outside the scene, never woken, never found.
        public static GameObject Prefab(string resourcePath, Func<GameObject> build)
        {
            buildingAsset++;
            GameObject prefab;
            try { prefab = build(); }
            finally { buildingAsset--; }
            if (resourcePath != null) resources[resourcePath] = prefab;
            return prefab;
        }

        public static void Touch(Vector2 position) { touches.Add(new Touch { position = position, phase = TouchPhase.Began }); }

        public static void Lift()
        {
            for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Ended };
        }

        // A tap as a player makes it: down one frame, up the next, and a frame with no finger.
        public static void Tap(GUIElement element)
        {
            Touch(element.GetScreenRect().center);
            Frame();
            Lift();
            Frames(2);
        }

        public static void MoveSlider(int index, float value) { sliderMoves[index] = value; }
        public static void PickGrid(int index, int value) { gridPicks[index] = value; }

        internal static float Slider(float value, float min, float max)
        {
            float moved;
            if (sliderMoves.TryGetValue(sliderIndex++, out moved)) value = moved;
            return Mathf.Clamp(value, min, max);
        }

        internal static int Grid(int selected)
        {
            int picked;
            return gridPicks.TryGetValue(gridIndex++, out picked) ? picked : selected;
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void Run(float seconds) { Frames(Mathf.CeilToInt(seconds / FrameTime)); }

        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly one sixtieth of a second times timeScale, unlike Unity,
            // where deltaTime is the measured time of the last frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours(false))
            {
                if (!Live(b, false) || b.started) continue;
                b.started = true;
                Call(b, "Start");
            }
            float frameDelta = Time.deltaTime;
            Time.deltaTime = FixedTime;
            while (fixedTime + FixedTime <= Time.time + 1e-5f)
            {
                fixedTime += FixedTime;
                Each("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            Each("Update");
            foreach (var b in SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                foreach (var c in b.coroutines.ToList())
                    if (b.coroutines.Contains(c) && frame >= c.resumeFrame && Time.time >= c.resumeTime && !Advance(c))
                        b.coroutines.Remove(c);
            Each("LateUpdate");
            Drawn.Clear();
            sliderIndex = gridIndex = 0;
            // OnGUI runs once per frame here, unlike Unity, which calls it once for each GUI
            // event, such as layout and repaint, often several times a frame.
            Each("OnGUI");
            sliderMoves.Clear();
            gridPicks.Clear();
            foreach (var d in pendingDestroy.Where(d => d.Value <= Time.time).ToList())
            {
                pendingDestroy.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
            touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Stationary };
        }

        internal static void LoadLevel(string name) { pendingLevel = name; }

        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => Live(b, started)).ToList();
        }

        static bool Live(MonoBehaviour b, bool started)
        {
            return !b.destroyed && b.awoken && b.enabled && (b.started || !started) && b.gameObject.activeInHierarchy;
        }

        static void Each(string method)
        {
            foreach (var b in Behaviours(true))
            {
                if (!Live(b, true)) continue;
                GUI.matrix = Matrix4x4.identity;
                Call(b, method);
            }
        }

        static MethodInfo Method(Type type, string name, int arguments)
        {
            string key = type.FullName + "." + name + "/" + arguments;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            return methods[key] = found;
        }

        static void Call(MonoBehaviour b, string name, params object[] arguments)
        {
            var method = Method(b.GetType(), name, arguments.Length);
            if (method == null) return;
            object result = null;
            try { result = method.Invoke(b, arguments); }
            catch (TargetInvocationException e) { Report(e.InnerException, b, name); }
            var routine = result as IEnumerator;
            if (routine != null) StartCoroutine(b, routine);
        }

        static void Report(Exception e, MonoBehaviour b, string where)
        {
            Log.Add(e.GetType().Name + ": " + e.Message + " (" + b.GetType().Name + "." + where + ")");
        }

        internal static void Send(GameObject g, string method, object value)
        {
            if (!g.activeInHierarchy) return;
            // A method that no script has is skipped silently, unlike Unity's SendMessage, which
            // by default logs an error when nothing receives it.
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, method, value);
        }

        // Runs the routine to its first yield at once; it then waits a frame, or its seconds.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            if (Advance(c)) owner.coroutines.Add(c);
            return c;
        }

        static bool Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(e, c.owner, "coroutine");
                return false;
            }
            // Only WaitForSeconds is told apart: anything else yielded, such as a nested coroutine
            // or WaitForFixedUpdate, resumes next frame, unlike Unity, which waits for that
            // coroutine to end or for the next fixed step.
            var wait = c.routine.Current as WaitForSeconds;
            c.resumeFrame = frame + 1;
            c.resumeTime = wait == null ? 0f : Time.time + wait.seconds;
            return true;
        }

        internal static void Created(GameObject g)
        {
            if (g.asset) return;
            scene.Add(g);
            if (building > 0) pendingWake.Add(g);
        }

        internal static void Added(Component c)
        {
            if (!c.gameObject.asset && building == 0 && c.gameObject.activeInHierarchy) WakeOne(c.gameObject);
        }

        internal static void ActiveChanged(GameObject g)
        {
            foreach (var t in Tree(g.transform))
            {
                if (!t.gameObject.activeInHierarchy)
                    foreach (var b in t.gameObject.components.OfType<MonoBehaviour>()) b.coroutines.Clear();
            }
            if (g.activeInHierarchy && !g.asset && building == 0) Wake(g);
        }

        static IEnumerable<Transform> Tree(Transform t)
        {
            return new[] { t }.Concat(t.children.ToList().SelectMany(Tree));
        }

        static void Wake(GameObject root)
        {
            foreach (var t in Tree(root.transform)) WakeOne(t.gameObject);
        }

        static void WakeOne(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken || b.destroyed || g.destroyed || !g.activeInHierarchy) continue;
                b.awoken = true;
                // Only Awake is sent on waking, and OnEnable is never called here, unlike Unity,
                // which calls it right after Awake on an enabled script.
                Call(b, "Awake");
            }
        }

        internal static GameObject Root(Object o)
        {
            var t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        internal static void Destroy(Object o, float due) { pendingDestroy.Add(new KeyValuePair<Object, float>(o, due)); }

        static void DestroyNow(Object o)
        {
            var g = o as GameObject;
            if (ReferenceEquals(g, null))
            {
                var c = (Component)o;
                c.gameObject.components.Remove(c);
                Forget(c);
                return;
            }
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            foreach (var t in Tree(g.transform))
            {
                t.gameObject.destroyed = true;
                scene.Remove(t.gameObject);
                // Components are only marked destroyed, with no OnDisable or OnDestroy call,
                // unlike Unity, which calls OnDestroy on scripts that were awoken.
                foreach (var c in t.gameObject.components) Forget(c);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            var b = c as MonoBehaviour;
            if (b != null) b.coroutines.Clear();
        }

        // Copies the object with its children and components; every copied reference that led
        // into the original's hierarchy, arrays included, is pointed at its copy.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copies = new List<GameObject>();
            bool wasBuilding = building > 0;
            building++;
            var copy = CopyTree(root.transform, null, map, copies);
            building--;
            foreach (var c in copies.SelectMany(g => g.components)) Remap(c, map);
            copy.name = root.name + "(Clone)";
            copy.transform.position = position ?? root.transform.position;
            copy.transform.rotation = rotation ?? root.transform.rotation;
            if (!wasBuilding)
            {
                foreach (var g in copies) pendingWake.Remove(g);
                if (copy.activeInHierarchy && !copy.asset) Wake(copy);
            }
            return map[original];
        }

        static GameObject CopyTree(Transform t, Transform parentCopy, Dictionary<Object, Object> map, List<GameObject> copies)
        {
            var g = t.gameObject;
            var copy = new GameObject(g.name, false) { tag = g.tag, active = g.active };
            map[g] = copy;
            copies.Add(copy);
            foreach (var c in g.components)
            {
                var cc = (Component)c.Copy();
                cc.gameObject = copy;
                var b = cc as MonoBehaviour;
                if (b != null)
                {
                    b.awoken = b.started = false;
                    b.coroutines = new List<Coroutine>();
                }
                copy.components.Add(cc);
                map[c] = cc;
            }
            copy.transform.Adopt(parentCopy);
            foreach (var child in t.children.ToList()) CopyTree(child, copy.transform, map, copies);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            if (c is Transform) return;
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    var array = v as System.Array;
                    if (array != null)
                    {
                        array = (System.Array)array.Clone();
                        for (int i = 0; i < array.Length; i++) array.SetValue(Mapped(array.GetValue(i), map), i);
                        f.SetValue(c, array);
                    }
                    else f.SetValue(c, Mapped(v, map));
                }
        }

        static object Mapped(object v, Dictionary<Object, Object> map)
        {
            Object copy;
            var o = v as Object;
            return o != null && map.TryGetValue(o, out copy) ? copy : v;
        }
    }
}
