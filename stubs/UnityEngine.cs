// Stand-in for the Unity engine, the game's host, which is not rebuilt here: only the members the
// scripts call, plus the few that the host's part (example/) and the tests need to build a scene,
// run frames and read results (Engine). One scene lives in static state, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Dead => destroyed;

        public static Object Instantiate(Object original) => Instantiate(original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, (Vector3?)position);

        // A prefab is a builder that the host registered: each Instantiate builds a fresh copy.
        static Object Instantiate(Object original, Vector3? position) => Engine.Building(() =>
        {
            var clone = ((GameObject)original).build();
            clone.name = original.name + "(Clone)";
            if (position != null) clone.transform.position = position.Value;
            return clone;
        });
        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame and also removes components, this
        /// acts at once and only on GameObjects.
        /// </summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.Remove();
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object obj) => obj != null;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        /// <summary>
        /// A tag that is not defined is accepted here; Unity throws on setting or searching an
        /// undefined tag.
        /// </summary>
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }
        public GameObject gameObject => this;
        internal readonly List<Component> components = new();
        internal readonly Func<GameObject> build;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        internal GameObject(string name, Func<GameObject> build)
        {
            this.name = name;
            this.build = build;
        }

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // Awake here also runs on inactive objects, which Unity leaves until activation.
            if (component is MonoBehaviour behaviour) Engine.Awake(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(behaviour, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        /// <summary>
        /// Only exact names; unlike Unity, a "/" path is not followed.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal void Remove()
        {
            transform.parent?.children.Remove(transform);
            Kill();
        }

        void Kill()
        {
            destroyed = true;
            Engine.Objects.Remove(this);
            foreach (var child in transform.children) child.gameObject.Kill();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Dead => gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)Engine.Method(this, methodName).Invoke(this, null);
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new();
        Vector3 localPosition;
        public Vector3 eulerAngles;
        public Vector3 position
        {
            // Only the parent's position is added; parent rotation and scale are ignored, unlike
            // Unity.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Direct children only; Unity also accepts "a/b" paths.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }

    /// <summary>The host's side: prefabs and scenes registered in code, scene loads and frames.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new();
        public static readonly Dictionary<int, Action> Scenes = new();
        public static readonly List<GameObject> Objects = new();
        public static IEnumerable<GameObject> Roots => Objects.Where(g => g.transform.parent == null);
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new();
        internal static readonly List<(MonoBehaviour behaviour, IEnumerator routine)> coroutines = new();
        internal static readonly List<AsyncOperation> loads = new();
        internal static readonly HashSet<KeyCode> keysUp = new();
        static readonly List<MonoBehaviour> toAwake = new();
        static int building;

        /// <summary>An empty scene and empty PlayerPrefs, at time 0.</summary>
        public static void Reset()
        {
            foreach (var root in Roots.ToList()) root.Remove();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            keysUp.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            RenderSettings.skybox = new Material();
        }

        /// <summary>Every object not kept by DontDestroyOnLoad goes, and the scene registered under index is built.</summary>
        public static void LoadScene(int index)
        {
            foreach (var root in Roots.Where(g => !g.kept).ToList()) root.Remove();
            Building(() => { Scenes[index](); return 0; });
        }

        public static void KeyUp(KeyCode key) => keysUp.Add(key);

        /// <summary>One frame of step seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            bool Runs(MonoBehaviour b) => !b.Dead && b.enabled && b.gameObject.activeInHierarchy;
            foreach (var behaviour in behaviours)
                if (!behaviour.started && Runs(behaviour)) { behaviour.started = true; Call(behaviour, "Start"); }
            foreach (var message in new[] { "Update", "LateUpdate" })
                foreach (var behaviour in behaviours)
                    if (behaviour.started && Runs(behaviour)) Call(behaviour, message);
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (!due.behaviour.Dead) Call(due.behaviour, due.method);
            }
            // Unlike Unity, deactivating the GameObject does not stop its coroutines; only
            // destroying it does.
            foreach (var coroutine in coroutines.ToList())
                if (coroutine.behaviour.Dead || !(coroutine.routine.Current is AsyncOperation { isDone: false } || coroutine.routine.MoveNext()))
                    coroutines.Remove(coroutine);
            foreach (var load in loads.ToList())
            {
                // Progress rises 0.25 a frame, so a scene load completes on the fourth frame.
                load.progress = Math.Min(1f, load.progress + 0.25f);
                if (load.isDone) { loads.Remove(load); LoadScene(load.scene); }
            }
            keysUp.Clear();
        }

        // Awake runs once the whole prefab or scene is built and its fields are wired.
        internal static T Building<T>(Func<T> make)
        {
            building++;
            try { return make(); }
            finally { building--; Awake(null); }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour != null) toAwake.Add(behaviour);
            while (building == 0 && toAwake.Count > 0)
            {
                var next = toAwake[0];
                toAwake.RemoveAt(0);
                Call(next, "Awake");
            }
        }

        internal static MethodInfo Method(MonoBehaviour behaviour, string name) =>
            behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        /// <summary>Calls a script's method by name, private ones too; what it throws is logged, as Unity does.</summary>
        internal static bool Call(MonoBehaviour behaviour, string name, object value = null)
        {
            var method = Method(behaviour, name);
            if (method == null) return false;
            try { method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var value) && value is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        /// <summary>
        /// Prefs live only in memory and are never written to disk, unlike Unity.
        /// </summary>
        public static void DeleteAll() => prefs.Clear();
    }

    public enum RuntimePlatform { Android }

    /// <summary>The device's part: the game runs as on Android, and opening or quitting is printed.</summary>
    public static class Application
    {
        /// <summary>
        /// The platform is fixed at Android.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static event Action quitting;
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
        public static void Quit() { Console.WriteLine("Application.Quit"); quitting?.Invoke(); }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            var load = new AsyncOperation { scene = index };
            Engine.loads.Add(load);
            return load;
        }
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone => progress >= 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
    }

    public static class Resources
    {
        /// <summary>The prefab registered under path; any other path gives a blank placeholder (missing art).</summary>
        public static Object Load(string path) =>
            new GameObject(path.Substring(path.LastIndexOf('/') + 1), Engine.Prefabs.GetValueOrDefault(path, () => new GameObject("")));
        /// <summary>
        /// Does nothing, where Unity unloads assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect;
        /// <summary>
        /// The texture and pivot are ignored; only rect is kept.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { rect = rect };
    }

    public class AudioClip : Object { }

    /// <summary>The speaker's part: what would be heard is printed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public void Play() => Console.WriteLine($"{gameObject.name} plays {clip?.name}");
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} plays {clip?.name} at pitch {pitch}");
        public void Stop() => Console.WriteLine($"{gameObject.name} stops");
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    /// <summary>
    /// There is no physics, so triggers and collisions arrive only through SendMessage.
    /// </summary>
    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) => gameObject = other;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public static class RenderSettings
    {
        public static Material skybox = new();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick { get; } = new();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public class PointerEventData { }
}
