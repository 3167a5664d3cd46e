// A plain stand-in for the parts of the Unity engine that the scripts call; it is not the engine.
// Objects live in one list and Engine.Frame runs a frame in Unity's order. No rendering, sound or
// real physics: only rays on box colliders and a capped spin.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The bool conversion is false only for null; nothing here can be destroyed, unlike Unity,
    /// where a destroyed object also tests false.
    /// </summary>
    public class Object
    {
        public string name;

        // Unity's `if (obj)`.
        public static implicit operator bool(Object o) => o != null;
    }

    public class ScriptableObject : Object { }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too, unlike Unity, whose default skips components on
        /// inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class => GetComponent<T>() ??
            all.Where(g => g.transform.parent == transform).Select(g => g.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        // As in Unity, an object that becomes active wakes its components at once.
        public void SetActive(bool value)
        {
            // Only Awake runs here, and for every unwoken active object; Unity also calls OnEnable
            // and OnDisable on activation changes, which this stub never calls.
            active = value;
            if (value)
                Engine.Awaken();
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<(IEnumerator routine, int frame)> routines = new List<(IEnumerator, int)>();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Engine.frame));
        }

        public void StopAllCoroutines() => routines.Clear();

        // Resumes the routines started before this frame at their `yield return null`.
        internal void StepCoroutines()
        {
            // Any yielded value waits exactly one frame here, unlike Unity, where values such as
            // WaitForSeconds wait longer.
            foreach (var r in routines.ToList())
                if (r.frame < Engine.frame && routines.Contains(r) && !r.routine.MoveNext())
                    routines.Remove(r);
        }

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    }

    /// <summary>The host's side of the engine: a fresh world and the frame loop.</summary>
    public static class Engine
    {
        internal static int frame;

        public static void Reset()
        {
            GameObject.all.Clear();
            frame = 0;
            Time.timeScale = 1;
            Input.ReleaseAll();
            QualitySettings.SetQualityLevel(0);
            Screen.fullScreen = true;
            Application.openedURL = null;
            Application.quit = false;
        }

        internal static List<T> Active<T>() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static void Each(string method)
        {
            foreach (var b in Active<MonoBehaviour>())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                    b.Call(method);
        }

        internal static void Awaken()
        {
            foreach (var b in Active<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Call("Awake");
            }
        }

        /// <summary>Runs one frame; ui stands for the buttons' OnClick, which the event system calls before Update.</summary>
        public static void Frame(Action ui = null)
        {
            frame++;
            Awaken();
            foreach (var b in Active<MonoBehaviour>().Where(b => !b.started && b.enabled))
            {
                b.started = true;
                b.Call("Start");
            }
            ui?.Invoke();
            var camera = Camera.main;
            if (Input.buttonDown && camera && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                foreach (var b in hit.transform.gameObject.components.OfType<MonoBehaviour>().Where(b => b.started && b.enabled))
                    b.Call("OnMouseDown");
            Each("Update");
            foreach (var b in Active<MonoBehaviour>())
                b.StepCoroutines();
            Each("LateUpdate");
            foreach (var agent in Active<AI.NavMeshAgent>())
                agent.Move(Time.deltaTime);
            Input.EndFrame();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        /// <summary>Sets pitch and yaw, in degrees from 0 to 360, so that forward points at the target.</summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), yaw = MathF.Atan2(d.x, d.z);
            eulerAngles = new Vector3(Degrees(pitch), Degrees(yaw), 0);
        }

        static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>The nearest box collider of an active object on the ray; the point is where the ray enters it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (var box in Engine.Active<BoxCollider>())
            {
                Vector3 centre = box.transform.position + box.center;
                float enter = 0, leave = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float a = (centre[i] - box.size[i] / 2 - ray.origin[i]) / ray.direction[i];
                    float b = (centre[i] + box.size[i] / 2 - ray.origin[i]) / ray.direction[i];
                    enter = Math.Max(enter, Math.Min(a, b));
                    leave = Math.Min(leave, Math.Max(a, b));
                }
                if (enter <= leave && enter < nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit { point = ray.origin + ray.direction * enter, transform = box.transform };
                }
            }
            return nearest < float.MaxValue;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any active camera qualifies, the first one created, with no tag check, unlike Unity,
        /// which looks for a camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Active<Camera>().FirstOrDefault();

        /// <summary>A ray through the pixel (y up from the bottom), 60 degrees of vertical field of view.</summary>
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            float half = Screen.height / 2f, tan = MathF.Tan(MathF.PI / 6);
            Vector3 d = new Vector3((pixel.x - Screen.width / 2f) / half * tan, (pixel.y - half) / half * tan, 1);
            float pitch = transform.eulerAngles.x * MathF.PI / 180, yaw = transform.eulerAngles.y * MathF.PI / 180;
            float y = d.y * MathF.Cos(pitch) - d.z * MathF.Sin(pitch), z = d.y * MathF.Sin(pitch) + d.z * MathF.Cos(pitch);
            d = new Vector3(d.x * MathF.Cos(yaw) + z * MathF.Sin(yaw), y, z * MathF.Cos(yaw) - d.x * MathF.Sin(yaw));
            return new Ray { origin = transform.position, direction = d };
        }
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        /// <summary>
        /// The torque changes the spin at once, in world axes and regardless of mode or mass,
        /// unlike Unity, which applies it in local axes during the physics step.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity = angularVelocity + torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
        }
    }

    public class Renderer : Component
    {
        public readonly Material material = new Material();
    }

    public class Material
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(int id) => floats.GetValueOrDefault(id);
    }

    public static class Shader
    {
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Sprite : Object { }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum KeyCode { I, Escape, UpArrow, DownArrow }

    /// <summary>The host presses keys and the left button: down in the next frame, held until released.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool button;
        internal static bool buttonDown;
        public static Vector3 mousePosition;

        public static void Press(KeyCode key)
        {
            if (held.Add(key))
                down.Add(key);
        }

        public static void PressMouse(Vector3 position)
        {
            mousePosition = position;
            buttonDown = !button;
            button = true;
        }

        public static void ReleaseAll()
        {
            held.Clear();
            button = false;
            EndFrame();
        }

        internal static void EndFrame()
        {
            down.Clear();
            buttonDown = false;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && Input.button;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 1/60 second scaled by timeScale, unlike Unity, which measures the real frame
        /// time.
        /// </summary>
        internal static float deltaTime => timeScale / 60;
    }

    public static class Screen
    {
        public static bool fullScreen = true;
        public static int width = 800, height = 600;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        public static string openedURL;
        public static bool quit;
        public static void OpenURL(string url) => openedURL = url;
        public static void Quit() => quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public abstract class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : PropertyAttribute { }

    public class TextAreaAttribute : PropertyAttribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class HideInInspector : Attribute { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }
}
