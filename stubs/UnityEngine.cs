// Stand-in for the Unity engine: objects, components, transforms, time, input, PlayerPrefs and scenes,
// enough for the game's scripts to run as in the engine. No rendering, no physics, no audio.
// EngineHost is the host-only part: it runs frames, the way the engine's player loop does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static List<(float due, int seq, MonoBehaviour b, string name)> invokes = new List<(float, int, MonoBehaviour, string)>();
        internal static int seq;

        internal static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        static bool Live(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        public static void Frame(float seconds)
        {
            if (SceneManager.pending != null) SceneManager.Apply();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            while (true)
            {
                var due = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ThenBy(i => i.seq).ToList();
                if (due.Count == 0) break;
                invokes.Remove(due[0]);
                if (due[0].b) due[0].b.Call(due[0].name);
            }
            var all = Behaviours().ToList();
            foreach (var b in all) if (Live(b) && !b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in all) if (Live(b) && b.started) b.Call("Update");
            foreach (var b in all) if (Live(b) && b.started) b.Call("LateUpdate");
            foreach (var b in all) if (Live(b) && b.started && b.GetComponent<Animator>()) b.Call("OnAnimatorIK");
            Input.keysUp.Clear();
            Input.axes.Clear();
        }

        // A new start of the player: no objects, invokes, stored prefs, time or scene handlers, and fresh SDK stand-ins.
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            SceneManager.Reset();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Application.isQuit = false;
            Advertisements.Advertisement.ready = false;
            Advertisements.Advertisement.result = Advertisements.ShowResult.Finished;
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            iTween.Reset();
            RCC_Settings.Reset();
        }

        internal static void Wake(GameObject go, bool onlyNew = false)
        {
            // While a scene is being built, Awake and OnEnable are held back until
            // SceneManager.Apply wakes the roots after the sceneLoaded handlers; in Unity,
            // AddComponent on an active object calls them at once, and sceneLoaded runs after the
            // scene's Awake and OnEnable.
            if (loading || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b || (onlyNew && b.awake)) continue;
                if (!b.awake) { b.awake = true; b.Call("Awake"); }
                if (b && b.enabled) b.Call("OnEnable");
            }
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject, onlyNew);
        }

        internal static void Sleep(GameObject go)
        {
            if (!go.activeSelf) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) if (b.awake && b.enabled) b.Call("OnDisable");
            foreach (var child in go.transform.children.ToList()) Sleep(child.gameObject);
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Destroyed objects test false here, but == is not overloaded and still compares
        /// references, so a destroyed object is not equal to null; Unity's == reports it as null.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        /// <summary>
        /// Destruction here is immediate and calls neither OnDisable nor OnDestroy, whereas Unity
        /// delays it to the end of the current frame and calls both. A destroyed component also
        /// stays in its object's list, so GetComponent can still return it, which Unity does not.
        /// </summary>
        public static void Destroy(Object o)
        {
            var go = o as GameObject;
            if (go)
            {
                foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
                go.components.ForEach(c => c.destroyed = true);
                EngineHost.objects.Remove(go);
            }
            o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool Kept => kept || (transform.parent != null && transform.parent.gameObject.Kept);

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            if (was) EngineHost.Sleep(this);
            active = value;
            if (!was) EngineHost.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour) EngineHost.Wake(this, true);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() != null) return t.gameObject.GetComponent<T>();
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            // A method name that no component has is silently ignored here; Unity's SendMessage,
            // with its default options, logs an error for a message that has no receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        /// <summary>
        /// An undefined tag just gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            EngineHost.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal void Call(string method, params object[] args)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null); }
            catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message + " (" + GetType().Name + "." + method + ")"); }
        }

        public void Invoke(string methodName, float time) =>
            EngineHost.invokes.Add((Time.time + time, EngineHost.seq++, this, methodName));

        public static void print(object message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName) { }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion local = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var (p, r) = (position, rotation);
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                (position, rotation) = (p, r);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? local : parent.rotation * local;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Quaternion localRotation { get => local; set => local = value.Normalized(); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 localEulerAngles { get => local.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 point)
        {
            var d = point - position;
            float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            if (flat == 0 && d.y == 0) return;
            rotation = Quaternion.Euler(-(float)Math.Atan2(d.y, flat) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator *(float f, Vector3 a) => a * f;
        public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float len = Vector3.Distance(axis, Vector3.zero), half = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half) / len;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        // Z first, then X, then Y, as the engine turns.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        internal Quaternion Normalized()
        {
            float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
            return n < 1e-6f ? identity : new Quaternion(x / n, y / n, z / n, w / n);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public Vector3 eulerAngles
        {
            get
            {
                float ex = (float)Math.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1)) * Mathf.Rad2Deg;
                float ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg;
                float ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg;
                return new Vector3((ex + 360) % 360, (ey + 360) % 360, (ez + 360) % 360);
            }
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180, Rad2Deg = 180 / (float)Math.PI;
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 360) % 360;
            return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { None, Escape, Space, Return }

    public static class Input
    {
        // Host-only: what goes up and moves in the next frame.
        public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
    }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        public static Dictionary<string, int> All => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => All.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => All[key] = value;
        public static bool HasKey(string key) => All.ContainsKey(key);
        public static void Save() => File.WriteAllLines(file, All.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => All.Clear();
    }

    public static class Application
    {
        public static bool isQuit;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        /// <summary>
        /// This only logs the address; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static void Quit()
        {
            foreach (var b in EngineHost.Behaviours()) b.Call("OnApplicationQuit");
            PlayerPrefs.Save();
            isQuit = true;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<AvatarIKGoal, (float weight, Vector3 position)> ik = new Dictionary<AvatarIKGoal, (float, Vector3)>();
        public float speed = 1;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => ik[goal] = (value, GetIKPosition(goal));
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => ik[goal] = (GetIKPositionWeight(goal), goalPosition);
        public float GetIKPositionWeight(AvatarIKGoal goal) => ik.TryGetValue(goal, out var v) ? v.weight : 0;
        public Vector3 GetIKPosition(AvatarIKGoal goal) => ik.TryGetValue(goal, out var v) ? v.position : Vector3.zero;
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class AudioListener : Behaviour { }

    public class Rigidbody : Component
    {
        public bool isKinematic, freezeRotation;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Renderer : Component
    {
        /// <summary>
        /// Both accessors use this one array, so setting an element changes the renderer; Unity's
        /// materials getter returns a copy, and element changes count only once the array is
        /// assigned back.
        /// </summary>
        public Material[] materials = new Material[1];
        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class Material : Object { }
    public class Sprite : Object { }
    public class ParticleSystem : Component { }
    public struct ParticleCollisionEvent { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static string pending;
        static Scene active;

        internal static void Reset() { sceneLoaded = null; pending = null; active = default(Scene); }
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => active;

        internal static void Apply()
        {
            foreach (var o in EngineHost.objects.Where(o => !o.Kept).ToList()) if (o) Object.Destroy(o);
            active = new Scene { name = pending };
            pending = null;
            EngineHost.loading = true;
            try { sceneLoaded?.Invoke(active, LoadSceneMode.Single); }
            finally { EngineHost.loading = false; }
            foreach (var o in EngineHost.objects.Where(o => o.transform.parent == null).ToList()) EngineHost.Wake(o, true);
        }
    }
}
