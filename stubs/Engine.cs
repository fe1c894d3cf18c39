// Stand-in for the Unity engine's player loop (not Unity's code), with the small host API that the
// example and the tests drive it through: scenes registered by name, frames, input and a reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Each frame is 0.02 s before timeScale, as is each fixed step.</summary>
        public const float Frame = 0.02f;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frameCount;
        static float fixedTime;
        static string prefsFile;

        internal static string scene, pendingScene;
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
        /// <summary>What GUI drew in the last frame.</summary>
        public static readonly List<Texture> drawn = new List<Texture>();
        /// <summary>What Debug.LogError reported, thrown script errors included.</summary>
        public static readonly List<string> errors = new List<string>();
        public static bool quit;
        public static IEnumerable<GameObject> Objects => objects.ToList();

        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>Loads a scene at once: the first scene, before any frame.</summary>
        public static void Load(string sceneName)
        {
            pendingScene = sceneName;
            FinishLoad();
        }

        public static void Press(KeyCode key) => keys.Add(key);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>The touches of the next frame.</summary>
        public static void SetTouches(params Touch[] next) => touches = next;

        /// <summary>PlayerPrefs are read from this file and written back to it on each change.</summary>
        public static string PrefsFile
        {
            set
            {
                prefsFile = value;
                prefs.Clear();
                if (!File.Exists(value)) return;
                foreach (var line in File.ReadAllLines(value).Select(l => l.Split('\t')).Where(l => l.Length == 3))
                    prefs[line[0]] = line[1] == "i" ? int.Parse(line[2]) : line[1] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
            }
        }

        internal static void SavePrefs()
        {
            if (prefsFile != null)
                File.WriteAllLines(prefsFile, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        /// <summary>Clears the objects, time, input, prefs and scenes, for a fresh run.</summary>
        public static void Reset()
        {
            objects.Clear(); scenes.Clear(); routines.Clear(); doomed.Clear(); contacts.Clear();
            axes.Clear(); keys.Clear(); prefs.Clear(); drawn.Clear(); errors.Clear();
            touches = new Touch[0];
            scene = pendingScene = prefsFile = null;
            quit = building = false;
            frameCount = 0;
            fixedTime = Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Frame) && !quit; i++) Step();
        }

        /// <summary>One frame: Start, FixedUpdate and physics, Update, coroutines, LateUpdate, OnGUI,
        /// then destruction and a pending scene load.</summary>
        public static void Step()
        {
            frameCount++;
            // Unlike Unity, where deltaTime follows the real length of each frame, every frame
            // here advances time by exactly 0.02 s times timeScale; with timeScale 0 no time
            // passes and no fixed step runs.
            Time.deltaTime = Frame * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            for (fixedTime += Time.deltaTime; fixedTime >= Frame - 1e-5f; fixedTime -= Frame)
            {
                Each("FixedUpdate");
                StepPhysics();
            }
            Each("Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.until < 0 ? frameCount > r.frame : Time.time >= r.until - 1e-4f)
                    if (!Advance(r)) routines.Remove(r);
            }
            Each("LateUpdate");
            drawn.Clear();
            Each("OnGUI");
            keys.Clear();
            touches = new Touch[0];
            foreach (var d in doomed.ToList().Where(d => d.at <= Time.time))
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            FinishLoad();
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Each(string message)
        {
            foreach (var b in Live())
                if (b.started && b && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
        }

        static void Send(Component c, string message, object arg = null)
        {
            var key = (c.GetType(), message);
            if (!messages.TryGetValue(key, out var m))
                messages[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        /// <summary>Awake for each behaviour of go and its children that is active and not yet awake.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            // Any yield other than WaitForSeconds resumes on the next frame. Unity waits for a
            // yielded nested coroutine to finish, but this stub does not.
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : -1;
            r.frame = frameCount;
            return true;
        }

        internal static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName)) pendingScene = sceneName;
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered.");
        }

        static void FinishLoad()
        {
            if (pendingScene == null) return;
            foreach (var o in objects.Where(o => o.transform.parentT == null && !o.kept).ToList()) DestroyNow(o);
            scene = pendingScene;
            building = true;
            scenes[scene]();
            building = false;
            pendingScene = null;
            foreach (var o in objects.Where(o => o.transform.parentT == null).ToList()) Wake(o);
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.time + t));

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.Attach(null);
                foreach (var c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            else ((Component)obj).gameObject.components.Remove((Component)obj);
        }

        /// <summary>Instantiate: copies the hierarchy, its active states and its components' public
        /// fields; references into the copied hierarchy point at the copies.</summary>
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var source = original as GameObject ?? ((Component)original).gameObject;
            bool was = building;
            building = true;
            var copy = CopyTree(source, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, MapValue(f.GetValue(pair.Key), map));
            building = was;
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Wake(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            foreach (var c in source.components)
                map[c] = c == source.transform && !(c is RectTransform) ? go.transform : go.AddComponent(c.GetType());
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        static object MapValue(object value, Dictionary<object, object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
            if (!(value is Object[] array)) return value;
            var copy = (Object[])array.Clone();
            for (int i = 0; i < copy.Length; i++) copy[i] = (Object)MapValue(copy[i], map);
            return copy;
        }

        internal static List<Collider> Colliders() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        /// <summary>Moves the bodies, then sends OnTriggerEnter and OnTriggerExit to the scripts of both
        /// objects when two boxes, one a trigger, start or stop overlapping.</summary>
        static void StepPhysics()
        {
            foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic).ToList())
            {
                // Unlike Unity, no gravity acts here: a body moves only by its velocity, slowed by
                // drag.
                body.transform.position += body.velocity * Frame;
                body.velocity = body.velocity * Math.Max(0, 1 - body.drag * Frame);
            }
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Unlike Unity, trigger messages need no Rigidbody on either object. A pair
                    // without a trigger is never reported and never pushed apart, so solid boxes
                    // pass through each other.
                    if ((a.isTrigger || b.isTrigger) && Overlap(a, b)) now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p))) Touch(a, b, "OnTriggerEnter");
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy).ToList())
                Touch(a, b, "OnTriggerExit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }

        static void Touch(Collider a, Collider b, string message)
        {
            foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(s, message, b);
            foreach (var s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(s, message, a);
        }
    }
}
