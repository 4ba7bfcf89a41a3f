// Stand-in for the Unity engine, which is not rebuilt: only the members that src/ calls, behaving
// as shared/DESIGN.md says, plus Engine, the few calls the host needs to run frames and deliver input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }

    public struct Quaternion { public static Quaternion identity => default; }

    public struct Ray { public Vector3 origin; }

    public enum KeyCode { Escape }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        // A destroyed or missing object is false.
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
        public static void Destroy(Object obj) { if (obj) Engine.doomed.Add(obj); }
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original, null);
        /// <summary>
        /// The rotation argument is ignored and the copy keeps the original's angle, unlike Unity,
        /// which gives the copy this rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            ((GameObject)(Object)copy).transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }
        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity, which calls them when an object's
        /// active state changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            return c;
        }
        /// <summary>
        /// Only a whole name matches; unlike Unity, a path with '/' finds nothing.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no method receives passes silently, unlike Unity's default
            // SendMessage, which logs an error.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Only the parent's position is added to a child's; unlike Unity, parent rotation and
        /// scale do not affect the child, and eulerAngles keeps only z.
        /// </summary>
        Vector3 local, scale = Vector3.one;
        float angle;
        // Set on every assignment, changed or not, as in Unity.
        public bool hasChanged = true;
        public Transform parent => parentTransform;
        public Vector3 position
        {
            get => parentTransform ? parentTransform.position + local : local;
            set { local = parentTransform ? value - parentTransform.position : value; hasChanged = true; }
        }
        public Vector3 localScale { get => scale; set { scale = value; hasChanged = true; } }
        public Vector3 eulerAngles { get => new Vector3(0, 0, (angle % 360 + 360) % 360); set { angle = value.z; hasChanged = true; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform p)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = world;
        }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }
        // Finds a method by name, private ones too; one that returns IEnumerator runs as a coroutine.
        // An exception is logged, as Unity does, and the game goes on.
        internal void Call(string name, object value = null)
        {
            var m = Method(GetType(), name);
            if (m == null || destroyed) return;
            try
            {
                if (m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine) Engine.Run(this, routine);
            }
            catch (Exception e) { Console.Error.WriteLine(e.InnerException ?? e); }
        }
        public void StartCoroutine(string methodName, object value = null) => Call(methodName, value);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object { }

    public class Renderer : Component { public int sortingOrder; }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider : Component { public bool enabled = true; }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal Vector3 half => new Vector3(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y)) * 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Console.WriteLine($"sound {name} play"); }
        public void Stop() { isPlaying = false; Console.WriteLine($"sound {name} stop"); }
    }

    public class ParticleSystem : Component
    {
        MinMaxGradient color;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Console.WriteLine($"particles {name} play"); }
        public void Stop() { isPlaying = false; Console.WriteLine($"particles {name} stop"); }
        public MainModule main => new MainModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxGradient startColor { get => system.color; set => system.color = value; }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    // Orthographic, on a portrait screen of 720 x 1280 pixels.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        const float Width = 720, Height = 1280;
        float halfWidth => orthographicSize * Width / Height;
        /// <summary>
        /// The first active object with a Camera is chosen whatever its tag, unlike Unity, which
        /// looks for the camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Width * 2 - 1) * halfWidth, c.y + (p.y / Height * 2 - 1) * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / halfWidth + 1) / 2 * Width, ((p.y - c.y) / orthographicSize + 1) / 2 * Height, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f)) };
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode key) => Engine.key == key;
    }

    public static class Cursor { public static bool visible = true; }

    /// <summary>
    /// The time step is fixed at one sixtieth of a second, unlike Unity, where deltaTime is the
    /// measured length of the last frame.
    /// </summary>
    public static class Time { public static float deltaTime => 1 / 60f; }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("url " + url);
        public static void Quit() { Console.WriteLine("quit"); Engine.quit = true; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The value is only printed and not stored, unlike Unity, which keeps it between runs.
        /// </summary>
        public static void SetInt(string key, int value) => Console.WriteLine($"prefs {key} = {value}");
    }

    // The host's side: frames, scene loads and the pointer.
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static double time;
        internal static int? nextScene;
        internal static KeyCode? key;
        internal static bool quit;
        static GameObject held;
        public static Action<int> BuildScene;

        static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        public static void Frame()
        {
            time += 1 / 60.0;
            // Awake is never called here, unlike Unity, which calls it when a component is
            // created.
            for (var fresh = Live().Where(b => !b.started).ToList(); fresh.Count > 0; fresh = Live().Where(b => !b.started).ToList())
                foreach (var b in fresh) { b.started = true; b.Call("Start"); }
            foreach (var b in Live()) b.Call("Update");
            if (held) held.SendMessage("OnMouseDrag");
            foreach (var r in routines.ToList())
                if (!r.owner || time + 1e-6 >= r.until && !Step(r)) routines.Remove(r);
            Triggers();
            foreach (var o in doomed.ToList()) Kill(o);
            doomed.Clear();
            if (nextScene is int n) Load(n);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            try { if (!r.body.MoveNext()) return false; }
            catch (Exception e) { Console.Error.WriteLine(e); return false; }
            r.until = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
            return true;
        }

        // OnTriggerEnter(other) when a collider of an object that has the method starts to overlap another.
        static void Triggers()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (var a in colliders.Where(c => c.gameObject.components.Any(b => b is MonoBehaviour && MonoBehaviour.Method(b.GetType(), "OnTriggerEnter") != null)))
                foreach (var b in colliders.Where(c => c.gameObject != a.gameObject && Overlap(a, c)))
                    if (now.Add((a, b)) && !touching.Contains((a, b))) a.gameObject.SendMessage("OnTriggerEnter", b);
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position, e = a.half + b.half;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y;
        }

        static void Kill(Object o)
        {
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
                g.transform.SetParent(null);
                objects.Remove(g);
                g.transform.destroyed = true;
                foreach (var c in g.components) { (c as MonoBehaviour)?.Call("OnDestroy"); c.destroyed = true; }
            }
            else { (o as MonoBehaviour)?.Call("OnDestroy"); ((Component)o).gameObject.components.Remove((Component)o); }
            o.destroyed = true;
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var g = new GameObject(parent ? original.name : original.name + "(Clone)") { tag = original.tag };
            g.SetActive(original.activeSelf);
            g.transform.SetParent(parent);
            g.transform.position = original.transform.position;
            g.transform.localScale = original.transform.localScale;
            g.transform.eulerAngles = original.transform.eulerAngles;
            foreach (var c in original.components)
            {
                // MemberwiseClone copies fields as they are, so references to objects inside the
                // original still point there, unlike Unity, which remaps them to the copy's
                // objects.
                var copy = c.Copy();
                copy.gameObject = g;
                if (copy is MonoBehaviour b) b.started = false;
                g.components.Add(copy);
            }
            foreach (var child in original.transform.children) Clone(child.gameObject, g.transform);
            return g;
        }

        // Every object not kept by DontDestroyOnLoad goes, with its coroutines and tweens; then the host builds scene n.
        public static void Load(int n)
        {
            nextScene = null;
            held = null;
            foreach (var g in objects.Where(o => !o.transform.parent && !o.kept).ToList()) Kill(g);
            BuildScene(n);
            Console.WriteLine($"scene {n} loaded");
        }

        public static void Press(GameObject g)
        {
            var p = Camera.main.WorldToScreenPoint(g.transform.position);
            Input.mousePosition = new Vector3(p.x, p.y);
            var c = g.GetComponent<Collider>();
            if (c && c.enabled) { held = g; g.SendMessage("OnMouseDown"); }
        }

        public static void Move(float x, float y)
        {
            var from = Input.mousePosition;
            var to = Camera.main.WorldToScreenPoint(new Vector3(x, y));
            to.z = 0;
            for (int i = 1; i <= 10; i++) { Input.mousePosition = from + (to - from) * (i / 10f); Frame(); }
        }

        public static void Release()
        {
            var g = held;
            held = null;
            if (g) g.SendMessage("OnMouseUp");
        }

        public static void Key(KeyCode k) { key = k; Frame(); key = null; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    }
}
