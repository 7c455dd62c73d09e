// Stand-in for the Unity engine (UnityEngine): no real engine. It holds only the members that the
// game's scripts call, plus Host, which does the engine's part: it steps frames, sends the
// messages and moves the bodies. It renders nothing and detects no collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float half = angle * Mathf.Deg2Rad / 2, s = MathF.Sin(half) / length;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        // Turns the point by the rotation: v' = v + 2w(q x v) + 2q x (q x v).
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f, Rad2Deg = 180f / MathF.PI;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0, 1);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Floor(float f) => MathF.Floor(f);
    }

    /// <summary>
    /// Here realtimeSinceStartup advances with the frames and equals Time.time, while Unity's
    /// tracks wall-clock time.
    /// </summary>
    public static class Time
    {
        public static float deltaTime, time, realtimeSinceStartup;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Holds only ints, kept in memory for the process, whereas Unity's PlayerPrefs also holds
    /// floats and strings and saves them to disk.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> Values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
    }

    public static class Screen
    {
        /// <summary>Set by the host.</summary>
        public static int width = 1280, height = 720;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Set by the host; the phone's connection state.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>True once Quit was called: the host stops stepping.</summary>
        public static bool isQuitting;
        /// <summary>
        /// Only sets the flag, while Unity closes the player.
        /// </summary>
        public static void Quit() => isQuitting = true;
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static readonly List<KeyCode> keysDown = new List<KeyCode>();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Host: the touches and keys pressed of the next frame.</summary>
        public static void SetTouches(params Touch[] frameTouches) => touches = frameTouches;
        public static void SetKeyDown(KeyCode key) => keysDown.Add(key);
        internal static void Clear() { touches = new Touch[0]; keysDown.Clear(); }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// MemberwiseClone copies every field shallowly, private and unserialized ones too, and
        /// Awake is never called, whereas Unity copies serialized data and calls Awake on the
        /// clone.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clone = new GameObject(source.name + "(Clone)", source.tag, false, null) { activeSelf = source.activeSelf };
            var copies = new Dictionary<Object, Object> { [source] = clone };
            foreach (Component c in source.components)
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour m) m.started = false;
                clone.components.Add(copy);
                copies[c] = copy;
            }
            // References to the original's own object and components point at the clone's.
            foreach (Component copy in clone.components)
                for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(copy) is Object o && copies.TryGetValue(o, out Object mine))
                            f.SetValue(copy, mine);
            clone.transform = (Transform)copies[source.transform];
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return (T)(original is GameObject ? clone : copies[original]);
        }

        /// <summary>Removes the object after t seconds; the earliest request wins.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            float at = Time.time + t;
            if (!Host.destroyAt.TryGetValue(obj, out float earlier) || at < earlier) Host.destroyAt[obj] = at;
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>Host: a live object of the scene, or with prefab a template that only clones come alive from.</summary>
        public GameObject(string name, string tag = "Untagged", bool prefab = false) : this(name, tag, prefab, new Transform()) { }

        internal GameObject(string name, string tag, bool prefab, Transform transform)
        {
            this.name = name;
            this.tag = tag;
            if (transform != null) { transform.gameObject = this; components.Add(transform); this.transform = transform; }
            if (!prefab) Host.live.Add(this);
        }

        public GameObject gameObject => this;
        /// <summary>
        /// Only flips the flag, while Unity also sends OnEnable or OnDisable and acts on children.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>Host: adds a component as the editor would.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Neither Awake nor OnEnable runs, here or later, since Host sends only Start, while
            // Unity calls Awake as soon as the component is added.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A message no component handles is skipped silently, while Unity's SendMessage by default
        /// logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToList()) Messages.Send(c, methodName, value);
        }

        /// <summary>
        /// A tag nobody defined gives null here, and an empty array from FindGameObjectsWithTag,
        /// while Unity throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.live.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>There are no parents, so the local rotation is the rotation.</summary>
        public Quaternion localRotation { get => rotation; set => rotation = value; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(new Coroutine { owner = this, routine = routine });

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(int width, int height) { } }
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Canvas : Behaviour { }
    public class Animator : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => Screen.width / (float)Screen.height;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Orthographic: pixels map through the camera's position and half-height.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Always maps as an orthographic camera, while Unity uses a perspective projection
            // unless the camera is set orthographic.
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                at.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, at.z + position.z);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1;
        internal Vector2 force;

        /// <summary>The force turns with the body; only its x and y count.</summary>
        public void AddRelativeForce(Vector2 relativeForce) => force = force + (Vector2)(transform.rotation * relativeForce);
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
        /// <summary>Host: the collision with the other object.</summary>
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public static class GUI
    {
        public static Color color = new Color(1, 1, 1, 1);
        public static int depth;
        /// <summary>The renderer's part: draws nothing.</summary>
        public static void DrawTexture(Rect position, Texture image) { }
    }

    static class Messages
    {
        /// <summary>Calls the component's message method of that name, private ones too, if it has one.</summary>
        internal static void Send(Component c, string methodName, object value)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    /// <summary>
    /// The engine's part: one frame runs Start, Update, coroutines, LateUpdate, a physics step and
    /// OnGUI, then removes the destroyed objects.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly Dictionary<Object, float> destroyAt = new Dictionary<Object, float>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static int frameCount;

        /// <summary>Empties the scene and starts the clock again; saved values stay.</summary>
        public static void Reset()
        {
            live.Clear(); destroyAt.Clear(); routines.Clear(); Input.Clear();
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
            frameCount = 0;
            Application.isQuitting = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            SceneManagement.SceneManager.LoadScene(0);
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time = Time.realtimeSinceStartup += deltaTime;
            var behaviours = Behaviours().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) { b.started = true; Messages.Send(b, "Start", null); }
            Each(behaviours, "Update");
            foreach (Coroutine c in routines.ToList())
                if (c.frame < frameCount && Time.time >= c.resumeAt && IsLive(c.owner))
                {
                    routines.Remove(c);
                    Run(c);
                }
            Each(behaviours, "LateUpdate");
            // Physics runs once per frame after LateUpdate, with the frame's time step and no
            // collisions, while Unity steps physics on a fixed timestep before Update and detects
            // contacts itself.
            foreach (Rigidbody2D body in live.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<Rigidbody2D>()))
            {
                if (body.isKinematic) continue;
                body.velocity = body.velocity + (Physics2D.gravity * body.gravityScale + body.force * (1 / body.mass)) * deltaTime;
                body.force = Vector2.zero;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * deltaTime);
            }
            Each(behaviours, "OnGUI");
            foreach (var gone in destroyAt.Where(d => d.Value <= Time.time).ToList())
            {
                destroyAt.Remove(gone.Key);
                if (gone.Key is GameObject g) live.Remove(g);
                else if (gone.Key is Component c) c.gameObject.components.Remove(c);
            }
            Input.Clear();
        }

        internal static Coroutine Run(Coroutine c)
        {
            if (!c.routine.MoveNext()) return c;
            c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            c.frame = frameCount;
            routines.Add(c);
            return c;
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            live.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled);

        static bool IsLive(Component c) => live.Contains(c.gameObject) && c.gameObject.components.Contains(c);

        static void Each(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
                if (b.started && IsLive(b) && b.gameObject.activeSelf && b.enabled) Messages.Send(b, message, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;
        public static Scene GetActiveScene() => active;
        /// <summary>Makes that scene the active one; its objects are the host's part.</summary>
        public static void LoadScene(int sceneBuildIndex) => active = new Scene { buildIndex = sceneBuildIndex, name = "" };
        /// <summary>
        /// Neither overload loads or unloads objects: the int one leaves the name empty and this
        /// one sets buildIndex to -1, while Unity's LoadScene replaces the current scene's objects
        /// and reports the scene's real name and index.
        /// </summary>
        public static void LoadScene(string sceneName) => active = new Scene { buildIndex = -1, name = sceneName };
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>Stand-in for the analytics service: writes the event on one line.</summary>
    public static class Analytics
    {
        /// <summary>
        /// Returns nothing and only prints, while Unity's CustomEvent sends the event and returns
        /// an AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Console.WriteLine("Analytics: " + customEventName + " " + string.Join(", ", eventData.Select(e => e.Key + "=" + e.Value)));
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Toggle : Behaviour { public bool isOn; }
    public class Button : Behaviour { }
    public class Image : Behaviour { }
}
