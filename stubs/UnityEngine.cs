// Stand-in for the Unity engine's UnityEngine namespace, not Unity's code: objects and components, their
// life cycle, coroutines, values, assets and physics queries, with only the members the game's scripts call,
// run on one machine with nothing drawn. Engine plays the part of Unity's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Components get a name of their own, left unset by AddComponent; in Unity a component's
        /// name is its GameObject's.
        /// </summary>
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj)
        {
            if (obj is not null) Engine.doomed.Add(obj);
        }
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            Engine.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Copies the original's hierarchy under parent, keeping local positions; fields that point inside the
        /// copied hierarchy point at the copy. The copy wakes before this returns.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy((original as Component)?.gameObject ?? original as GameObject, map);
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
            copy.transform.SetParent(parent, false);
            Engine.Wake(new[] { copy });
            return (T)map[original];
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            // Keeps the original's name, where Unity appends (Clone) to the name of the root copy.
            var g = new GameObject(original.name) { layer = original.layer, activeSelf = original.activeSelf };
            map[original] = g;
            g.components.Clear();
            foreach (var c in original.components)
            {
                // Copies every field, private ones too, and shares lists with the original; Unity
                // copies serialized fields into new lists.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = g;
                if (k is Behaviour b) b.started = false;
                g.components.Add(k);
                map[c] = k;
            }
            g.transform = (Transform)map[original.transform];
            g.transform.p = null;
            g.transform.children = new List<Transform>();
            foreach (var child in original.transform.children) Copy(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool live, kept;
        public int layer;
        public Transform transform { get; internal set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Built outside a scene load or Instantiate, an object never goes live here: it gets
            // no Awake or Update, and Find calls skip it; Unity puts it in the scene at once.
            Engine.created?.Add(this);
            AddComponent<Transform>();
        }

        /// <summary>
        /// Sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// Takes inactive children too, which Unity skips unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// A Transform added replaces the object's own, as a RectTransform does; add it before parenting.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                components.Insert(0, transform = t);
            }
            else components.Add(c);
            if (live) Engine.Send(c, "Awake");
            return c;
        }

        public void SendMessage(string methodName)
        {
            // A method name that no component has is ignored, where Unity's default logs an error.
            foreach (var c in components.ToList()) Engine.Send(c, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>()
        {
            var c = GetComponent<T>();
            return c != null || transform.parent == null ? c : transform.parent.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Starts even on an inactive object, where Unity logs an error and does not start it; the
        /// next frame drops it if the object is still inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(new Coroutine { owner = this, routine = routine });
        public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(c => c.owner == this);
    }

    public class ScriptableObject : Object { }

    public class Transform : Component
    {
        internal Transform p;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        /// <summary>
        /// Adds parent positions only; the parents' rotation and scale, and eulerAngles, move
        /// nothing, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get => p == null ? localPosition : p.position + localPosition;
            set => localPosition = p == null ? value : value - p.position;
        }
        public Transform parent { get => p; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            p?.children.Remove(this);
            p = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin, sizeDelta;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting => false;
    }

    public class WaitForSeconds : YieldInstruction
    {
        readonly double end;
        /// <summary>
        /// Times from construction, so one instance yielded again ends at once; Unity times each
        /// yield.
        /// </summary>
        public WaitForSeconds(float seconds) => end = Engine.clock + seconds;
        internal override bool keepWaiting => Engine.clock + 1e-6 < end;
    }

    // Nothing scales time here, so real time and game time are one clock.
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds) { }
    }

    public class WaitUntil : YieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
        internal override bool keepWaiting => !predicate();
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// The player loop: Boot runs the start-up methods, Frame runs one frame. Scripts' messages are found by
    /// name on the class and its bases, and an exception in one is logged, as Unity does.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static List<GameObject> created;
        internal static double clock;
        internal static int frame;
        internal static string nextScene;
        internal static bool paused;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void Boot(Assembly game)
        {
            foreach (var m in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
        }

        /// <summary>
        /// Starts, Updates, coroutines, tweens, the end of the frame, destroys, then a scene load that was asked.
        /// </summary>
        public static void Frame(double dt)
        {
            if (paused) return;
            frame++;
            clock += dt;
            Time.deltaTime = Time.unscaledDeltaTime = (float)dt;
            var behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // No FixedUpdate or LateUpdate is sent, unlike Unity's loop.
            foreach (var b in behaviours) Send(b, "Update");
            Resume(false);
            DG.Tweening.Tween.Tick((float)dt);
            Resume(true);
            while (doomed.Count > 0)
            {
                var o = doomed[0];
                doomed.RemoveAt(0);
                Kill(o);
            }
            if (nextScene != null) Load();
        }

        internal static void Send(Component c, string name)
        {
            var type = c.GetType();
            if (!messages.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, name)] = m;
            }
            if (m != null) Try(() => m.Invoke(c, null));
        }

        internal static void Try(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        internal static Coroutine Run(Coroutine c)
        {
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = frame;
            bool more = false;
            Try(() => more = c.routine.MoveNext());
            if (!more) routines.Remove(c);
        }

        // A coroutine stops with its object; null and timed waits resume on a later frame.
        static void Resume(bool endOfFrame)
        {
            foreach (var c in routines.ToList())
            {
                if (!routines.Contains(c)) continue;
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(c);
                    continue;
                }
                // A yielded Coroutine or IEnumerator counts as no wait and resumes next frame;
                // Unity waits for it to finish.
                var wait = c.routine.Current as YieldInstruction;
                if (wait is WaitForEndOfFrame != endOfFrame || !endOfFrame && c.frame == frame || wait != null && wait.keepWaiting) continue;
                Step(c);
            }
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (var c in g.components.ToList()) Kill(c);
                g.transform.p?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                // Sent even to objects that were never active, where Unity calls OnDestroy only on
                // ones that were.
                Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        static void Load()
        {
            var scene = nextScene;
            nextScene = null;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
            SceneManagement.SceneManager.active = scene;
            created = new List<GameObject>();
            // An unregistered name throws after the old scene is gone; Unity logs an error and
            // keeps the current scene.
            SceneManagement.SceneManager.scenes[scene]();
            var roots = created.Where(g => g.transform.parent == null).ToList();
            created = null;
            Wake(roots);
        }

        // Objects wake once all of them are live, so an Awake finds the whole scene.
        internal static void Wake(IEnumerable<GameObject> roots)
        {
            var all = roots.SelectMany(Tree).Where(g => !g.live).ToList();
            foreach (var g in all)
            {
                g.live = true;
                objects.Add(g);
            }
            // Sends Awake on inactive objects too and never OnEnable; Unity wakes active objects
            // only, then sends OnEnable.
            foreach (var c in all.SelectMany(g => g.components).ToList()) Send(c, "Awake");
        }

        static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime;
        public static float time => (float)Engine.clock;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
        /// <summary>
        /// Pauses the frame loop as the editor's pause does; a second call resumes it.
        /// </summary>
        public static void Break() => Engine.paused = !Engine.paused;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static bool isPlaying => true;
        // The PERSISTENT_DATA_PATH setting, else a folder in the user's local data.
        public static string persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
        // From the machine's network interfaces, unless the INTERNET_REACHABILITY setting names a value.
        public static NetworkReachability internetReachability =
            Enum.TryParse(Environment.GetEnvironmentVariable("INTERNET_REACHABILITY"), out NetworkReachability r) ? r
            : NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Writes public fields and public read-write properties; Unity's JsonUtility writes public
        /// and SerializeField fields, never properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Resources
    {
        /// <summary>
        /// The project's assets by path, as the start registers them.
        /// </summary>
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Pick<T>(assets.GetValueOrDefault(path));
        public static T[] LoadAll<T>(string path) where T : Object =>
            assets.Where(a => a.Key.StartsWith(path + "/")).Select(a => Pick<T>(a.Value)).Where(a => a != null).ToArray();
        static T Pick<T>(Object asset) where T : Object => asset as T ?? (asset as GameObject)?.GetComponent<T>();
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider2D : Behaviour { }

    public static class Physics2D
    {
        /// <summary>
        /// Tests each collider's transform position against the circle, not its shape as Unity
        /// does.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0
                && Vector2.Distance(c.transform.position, point) <= radius).ToArray();
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = { };
    }

    /// <summary>
    /// Parameters, and states each playing a clip whose events call a method on this GameObject by name.
    /// </summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        Dictionary<string, float> values;
        AnimationClip state;
        float time;

        void Awake() => values = new Dictionary<string, float>();
        public float GetFloat(string name) => values.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => values[name] = value;
        public bool GetBool(string name) => GetFloat(name) != 0;
        /// <summary>
        /// With no transitions, a trigger stays set until ResetTrigger; Unity clears one when a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => values[name] = 1;
        public void ResetTrigger(string name) => values[name] = 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = state?.length ?? 1 };

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = clips[stateName];
            time = normalizedTime * state.length;
        }

        void Update()
        {
            if (state == null) return;
            float from = time;
            time += Time.deltaTime;
            // Time never wraps, so each event fires at most once per Play; Unity repeats a looping
            // clip's events.
            foreach (var e in state.events)
                if (e.time > from && e.time <= time) gameObject.SendMessage(e.functionName);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Material material;
    }

    public class Sprite : Object { }
    public class Material : Object { }

    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : PropertyAttribute { }
    public class SerializeField : Attribute { }
    public enum RuntimeInitializeLoadType { AfterAssembliesLoaded }
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Abs(float f) => MathF.Abs(f);
        public static float Sin(float f) => MathF.Sin(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
        public static float MoveTowards(float current, float target, float maxDelta) =>
            MathF.Abs(target - current) <= maxDelta ? target : current + MathF.Sign(target - current) * maxDelta;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => default;
        public static Vector2 right => new Vector2(1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector2Int
    {
        public int x, y;
    }

    public struct Vector3Int
    {
        public int x, y, z;
        public Vector3Int(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color Lerp(Color x, Color y, float t) => new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scene builders the start registers by name; a builder's objects wake when it returns.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string active;

        public static Scene GetActiveScene() => new Scene { name = active };
        // Loads at the end of the frame: all but DontDestroyOnLoad objects go, then the scene is built.
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.Scripting
{
    public class PreserveAttribute : Attribute { }
}
