// Stand-in for Unity's player loop and its static services (UnityEngine), and for the platform's
// sign-in service behind Social.localUser. Engine is not Unity's: it is the handle by which the start
// registers the scenes and runs frames, and it prints what the screen and the speaker would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static bool quit;
        public static string clicked;
        public static List<string> buttons = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Tuple<string, Action>> scenes = new List<Tuple<string, Action>>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<Tuple<int, int>> touching = new HashSet<Tuple<int, int>>();
        static string pending;
        static bool additive;

        class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; }

        internal static void Print(string line) { Out.WriteLine(line); }

        /// <summary>The scenes in build order, each with the code that builds its objects.</summary>
        public static void Register(params Tuple<string, Action>[] buildOrder)
        {
            scenes.Clear();
            scenes.AddRange(buildOrder);
        }

        public static List<GameObject> Live { get { return objects.Where(g => g.activeInHierarchy).ToList(); } }

        static List<MonoBehaviour> Behaviours { get { return Live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); } }

        /// <summary>A prefab is not live: it is neither found nor updated, only cloned.</summary>
        public static GameObject Prefab(GameObject g) { g.prefab = true; return g; }

        static object Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            return m == null ? null : m.Invoke(b, args);
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Behaviours)
                if (b.started && b.gameObject != null && b.gameObject.activeInHierarchy) Call(b, method);
        }

        /// <summary>Calls method on each live behaviour that has it, as a UI button's message does.</summary>
        public static int Send(string method)
        {
            int found = 0;
            foreach (MonoBehaviour b in Behaviours)
            {
                if (b.GetType().GetMethod(method, Type.EmptyTypes) == null) continue;
                found++;
                IEnumerator routine = Call(b, method) as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            return found;
        }

        /// <summary>One frame of 0.02 s.</summary>
        public static void Frame()
        {
            List<MonoBehaviour> fresh = Behaviours.Where(b => !b.started).ToList();
            // Awake and Start both run here, in the first frame in which a behaviour is live;
            // Unity calls Awake as soon as an active object is loaded or instantiated.
            foreach (MonoBehaviour b in fresh) Call(b, "Awake");
            foreach (MonoBehaviour b in fresh) { b.started = true; Call(b, "Start"); }
            Time.frameCount++;
            Each("FixedUpdate");
            Physics();
            Each("Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.gameObject == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Time.frameCount >= r.frame) Step(r);
            }
            Each("LateUpdate");
            foreach (GameObject g in Live.Where(g => g.camera != null))
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) Call(b, "OnPreCull");
            buttons.Clear();
            Each("OnGUI");
            clicked = null;
            Input.mouseDown = Input.mouseUp = false;
            Input.keys.Clear();
            Flush();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext()) { routines.Remove(r); return; }
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.frame = Time.frameCount + (wait == null ? 1 : Math.Max(1, (int)Math.Ceiling(wait.seconds / Time.deltaTime - 1e-3)));
        }

        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
            return null;
        }

        /// <summary>Moves rigidbodies, then calls OnTriggerEnter on both sides of each new overlap
        /// where one side is a trigger and one has a rigidbody.</summary>
        static void Physics()
        {
            // This stub sends only OnTriggerEnter; Unity also sends OnTriggerStay and
            // OnTriggerExit, plus collision messages for non-trigger pairs.
            List<GameObject> live = Live;
            foreach (Rigidbody body in live.Select(g => g.rigidbody).Where(r => r != null))
            {
                body.velocity = body.velocity + (body.useGravity ? gravity : Vector3.zero) * Time.deltaTime + body.force / body.mass * Time.deltaTime;
                body.force = Vector3.zero;
                if (body.velocity.magnitude > 0) body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            List<Collider> colliders = live.Select(g => g.collider).Where(c => c != null).ToList();
            var now = new HashSet<Tuple<int, int>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || Body(a) == Body(b) || !a.bounds.Intersects(b.bounds)) continue;
                    var pair = Tuple.Create(Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", b);
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", a);
                }
            touching = now;
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = Copy(original, null, map);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Scripts keep their public fields, as Unity serializes them; stand-ins keep all.
                        if (!f.IsPublic && t.Assembly != typeof(Engine).Assembly) continue;
                        object value = f.GetValue(pair.Key);
                        Object mapped;
                        f.SetValue(pair.Value, value is Object && map.TryGetValue((Object)value, out mapped) ? mapped : value);
                    }
            }
            return root;
        }

        static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(from.name) { tag = from.tag, self = from.self };
            map[from] = g;
            map[from.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = from.transform.localPosition;
            g.transform.localRotation = from.transform.localRotation;
            g.transform.localScale = from.transform.localScale;
            foreach (Component c in from.components.Where(c => !(c is Transform)))
                map[c] = g.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in from.transform.children.ToList()) Copy(child.gameObject, g.transform, map);
            return g;
        }

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
        }

        /// <summary>The end of a frame: destroys, then the level load asked for.</summary>
        public static void Flush()
        {
            foreach (Object o in doomed.ToList())
            {
                var g = o as GameObject;
                var c = o as Component;
                if (g != null && !g.destroyed)
                {
                    if (g.activeInHierarchy) Print("destroyed " + g.name);
                    Remove(g);
                    g.transform.parent = null;
                }
                else if (c != null && c.gameObject != null)
                {
                    c.gameObject.components.Remove(c);
                    c.gameObject = null;
                }
            }
            doomed.Clear();
            if (pending == null) return;
            string name = pending;
            pending = null;
            Tuple<string, Action> scene = scenes.FirstOrDefault(s => s.Item1 == name);
            if (scene == null) { Print("level '" + name + "' couldn't be loaded"); return; }
            if (!additive)
            {
                foreach (GameObject g in objects.ToList()) Remove(g);
                routines.Clear();
                RenderSettings.Reset();
            }
            Print((additive ? "level added " : "level ") + name);
            Application.loadedLevelName = name;
            scene.Item2();
        }

        internal static void Load(string name, bool add) { pending = name; additive = add; }

        internal static string SceneName(int index) { return scenes[index].Item1; }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 s a frame in this stub; Unity's deltaTime is the real time the last frame
        /// took.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get { return frameCount * deltaTime; } }
        public static float fixedTime { get { return time; } }
    }

    /// <summary>Set by the start: mouse button 0, keys held for the next frame, the device's tilt.</summary>
    public static class Input
    {
        public static bool mouseDown, mouseUp;
        /// <summary>
        /// Frame clears these flags and keys at its end, so in this stub GetKey reports a key for
        /// one frame only; Unity's GetKey stays true for as long as the key is held.
        /// </summary>
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 acceleration;
        /// <summary>
        /// Only button 0 ever reports down or up in this stub; Unity also reports the other mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    }

    public static class GUI
    {
        /// <summary>True in the frame in which the start clicks the button with this text.</summary>
        public static bool Button(Rect position, string text)
        {
            // This stub ignores the position and draws nothing, matching a click by the button's
            // text alone; Unity's Button tests the click against the rectangle.
            Engine.buttons.Add(text);
            return Engine.clicked == text;
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string loadedLevelName;
        public static void LoadLevel(string name) { Engine.Load(name, false); }
        public static void LoadLevel(int index) { Engine.Load(Engine.SceneName(index), false); }
        public static void LoadLevelAdditive(string name) { Engine.Load(name, true); }
        public static void Quit() { Engine.quit = true; Engine.Print("quit"); }
    }

    /// <summary>Kept in one plain file, PLAYERPREFS_FILE or playerprefs.txt, a key, a type letter and
    /// a value a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loaded;

        static Dictionary<string, string> Values
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
                if (file == loaded) return values;
                loaded = file;
                values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(l => l.Length == 2))
                        values[line[0]] = line[1];
                return values;
            }
        }

        static string Get(string key, char type)
        {
            string value;
            return Values.TryGetValue(key, out value) && value[0] == type ? value.Substring(1) : null;
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // This stub rewrites the whole file on every set; Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            File.WriteAllLines(loaded, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static void SetInt(string key, int value) { Set(key, "i" + value); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode;
        public static Color fogColor;
        public static float fogStartDistance, fogEndDistance;

        /// <summary>A scene's own settings, applied when it loads: no fog.</summary>
        internal static void Reset()
        {
            fog = false;
            fogMode = FogMode.ExponentialSquared;
            fogColor = new Color(0.5f, 0.5f, 0.5f);
            fogStartDistance = 0;
            fogEndDistance = 300;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Empty in this stub; Unity unloads assets that nothing references and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log: " + message); }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The platform's sign-in service: the user named by SIGNIN_USER signs in; with none
    /// set, sign-in fails.</summary>
    public class LocalUser
    {
        public string userName, id;
        public bool underage;

        public void Authenticate(Action<bool> callback)
        {
            string user = Environment.GetEnvironmentVariable("SIGNIN_USER");
            bool ok = !string.IsNullOrEmpty(user);
            userName = ok ? user : "";
            id = ok ? "local:" + user : "";
            callback(ok);
        }
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
    }
}
