// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the types and
// members that the game's scripts use, behaving as Unity does with them. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661 // == follows Unity's null rule; Equals stays by reference
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object is false and equals null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (bool)a || (bool)b ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Engine.doomed.Add(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes: unlike Unity, no OnEnable or OnDisable is sent, and a first
        /// activation waits for Engine's next Wake for Awake.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// The new script gets Awake at Engine's next Wake, whereas Unity calls Awake inside
        /// AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Calls the method on every script of this object that has it; none is no error.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in GetComponents<MonoBehaviour>())
                Engine.Call(script, methodName, value == null ? new object[0] : new[] { value });
        }

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public static void print(object message) => Debug.Log(message);

        public void BroadcastMessage(string methodName)
        {
            foreach (var o in gameObject.Tree().ToList()) o.SendMessage(methodName);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 forward => rotation.forward;
        /// <summary>
        /// Adds the angles to the stored Euler angles, while Unity composes the turn with the
        /// current rotation in local space.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle));
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// With no clip to end, isPlaying stays true until Stop, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour { }

    // Each collider is a sphere of radius 0.5 around its object's position.
    public class Collider : Component { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        // No renderer: a screen point moves the camera's position in world x and y, and the ray looks forward.
        public Ray ScreenPointToRay(Vector2 pos) => new Ray(transform.position + new Vector3(pos.x, pos.y, 0), transform.forward);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    // Keeps the Euler angles in degrees, applied z, then x, then y, as Unity does.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };

        internal Vector3 forward
        {
            get
            {
                double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest active collider that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var collider in Engine.Live<Collider>())
            {
                Vector3 toCentre = collider.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction), apart = Vector3.Dot(toCentre, toCentre) - along * along;
                if (along < 0 || apart > 0.25f) continue;
                float distance = along - (float)Math.Sqrt(0.25f - apart);
                if (distance < nearest) { nearest = distance; hitInfo.collider = collider; }
            }
            return !(hitInfo.collider is null);
        }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // What example/ holds for the current frame.
    public static class Input
    {
        internal static readonly List<KeyCode> keys = new List<KeyCode>();
        internal static readonly List<Touch> held = new List<Touch>();
        public static Touch[] touches => held.ToArray();
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    // A frame is 1/60 s of real time.
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => timeScale / 60f;
    }

    // In memory for the run; a missing key, or one of the other type, reads 0.
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.GetValueOrDefault(key) is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    // Unity's player log is standard error.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; } = true;
        /// <summary>
        /// A built Unity player ends here and the editor ignores the call; this stub prints and
        /// clears isPlaying, which ends the loop in Commands.Main.
        /// </summary>
        public static void Quit() { Console.WriteLine("quit"); isPlaying = false; }
        public static void OpenURL(string url) => Console.WriteLine("url: " + url);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Jumps from 0 to 1, while Unity's progress climbs during the load.
        /// </summary>
        public float progress => isDone ? 1 : 0;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The argument is ignored; Unity adds the required component when the script is added.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
    public class Image : Component { public float fillAmount = 1; }
    /// <summary>
    /// The value is neither clamped nor announced through onValueChanged, whereas Unity's Slider
    /// keeps it between minValue and maxValue.
    /// </summary>
    public class Slider : Component { public float value; }
    public class Button : Component { public bool interactable = true; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Request(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.Request(sceneName);
    }
}
