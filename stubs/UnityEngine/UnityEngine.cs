// A plain stand-in for the Unity engine, not Unity itself: only the members the game's scripts call,
// doing plain work so they build and run on .NET. Messages are found by name, Find sees active objects
// only, coroutines and Invoke run on the frame clock, wheels stand on a ground plane at y = 0 and a
// Rigidbody sums what it is given. No physics, rendering or sound. Engine, at the end, is the hosting.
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
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    // Held as Euler angles in degrees, applied in Unity's order: z, then x, then y.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
        public static Vector3 operator *(Quaternion q, Vector3 v) => Turn(Turn(Turn(v, 2, q.eulerAngles.z), 0, q.eulerAngles.x), 1, q.eulerAngles.y);
        internal Vector3 Inverse(Vector3 v) => Turn(Turn(Turn(v, 1, -eulerAngles.y), 0, -eulerAngles.x), 2, -eulerAngles.z);
        static Vector3 Turn(Vector3 v, int axis, float degrees)
        {
            float c = MathF.Cos(degrees * Mathf.Deg2Rad), s = MathF.Sin(degrees * Mathf.Deg2Rad);
            if (axis == 0) return new Vector3(v.x, c * v.y - s * v.z, s * v.y + c * v.z);
            if (axis == 1) return new Vector3(c * v.x + s * v.z, v.y, c * v.z - s * v.x);
            return new Vector3(c * v.x - s * v.y, s * v.x + c * v.y, v.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 center => new Vector2(x + width / 2, y + height / 2);
        public bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
        public static float Abs(float f) => Math.Abs(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Clamp(float v, float min, float max) => Math.Clamp(v, min, max);
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
        }
    }

    public static class Time { public static float time, deltaTime; }
    /// <summary>
    /// The height is fixed at 480 here, whereas in Unity it is the real screen height.
    /// </summary>
    public static class Screen { public static int height = 480; }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }
    public static class Application
    {
        public static RuntimePlatform platform;
        public static string loadedLevelName;
        /// <summary>
        /// This only records the name. Unity's LoadLevel also loads that scene and destroys the
        /// current objects, while here every object stays and keeps running.
        /// </summary>
        public static void LoadLevel(string name) => loadedLevelName = name;
    }

    public enum KeyCode { C, X }
    public enum TouchPhase { Began, Stationary }
    public struct Touch { public Vector2 position; public TouchPhase phase; }

    // The host sets these; what is "this frame" only is cleared when the frame ends.
    public static class Input
    {
        public static Vector3 mousePosition, acceleration;
        public static bool mouseHeld, mouseDown;
        public static Touch[] touches = new Touch[0];
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static HashSet<string> buttonsUp = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetButtonUp(string name) => buttonsUp.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        /// <summary>
        /// The button number is ignored here, so any button reads as held whenever mouseHeld is
        /// set. Unity reports each button separately.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseHeld;
        public static bool GetMouseButtonDown(int button) => mouseDown;
        internal static void EndFrame()
        {
            keysDown.Clear(); buttonsUp.Clear(); mouseDown = false;
            for (int i = 0; i < touches.Length; i++) touches[i].phase = TouchPhase.Stationary;
        }
    }

    public static class GUI
    {
        // GUI rects count from the top of the screen, the mouse from the bottom.
        public static bool Button(Rect r, string text) => Input.mouseDown && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }

    public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class Texture2D { }
    public class Material { public Color color = new Color(1, 1, 1, 1); }
    public class AudioClip { public string name; }
    public class AudioSource
    {
        /// <summary>
        /// This prints a line instead of playing the clip, as Unity would.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine($"Playing {clip?.name} at {position}");
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Transform : Component
    {
        // Only for activity: positions and angles are the world's, as nothing here moves a parent.
        public Transform parent;
        public Vector3 position, eulerAngles;
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        public Quaternion rotation => Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
        public Vector3 up => rotation * Vector3.up;
        public Vector3 InverseTransformPoint(Vector3 p) => rotation.Inverse(p - position);
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float pitch = -Mathf.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            eulerAngles = new Vector3(Mathf.Repeat(pitch, 360), Mathf.Repeat(Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 360), 0);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 force, torque;
        public void AddForceAtPosition(Vector3 f, Vector3 position)
        {
            force += f;
            torque += Vector3.Cross(position - transform.position, f);
        }
    }

    public struct WheelHit { public Vector3 point; }
    public class WheelCollider : Component
    {
        public float radius = 0.5f, suspensionDistance = 0.3f, steerAngle, motorTorque, brakeTorque;
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit { point = new Vector3(transform.position.x, 0, transform.position.z) };
            return transform.position.y <= radius + suspensionDistance;
        }
    }

    public class MeshRenderer : Component { public Material material = new Material(); }

    public class Behaviour : Component { public bool enabled = true; }

    public class GUITexture : Behaviour
    {
        public Texture2D texture;
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<(IEnumerator routine, float wake)> routines = new List<(IEnumerator, float)>();
        readonly List<Invoke> invokes = new List<Invoke>();
        class Invoke { public string name; public float next, rate; }

        public void StartCoroutine(IEnumerator routine) => Resume(routine);
        public void InvokeRepeating(string name, float delay, float rate) => invokes.Add(new Invoke { name = name, next = Time.time + delay, rate = rate });
        public void CancelInvoke(string name) => invokes.RemoveAll(i => i.name == name);

        void Resume(IEnumerator routine)
        {
            // A routine that yields null, or anything but WaitForSeconds, is due at once. So one
            // started in a step before the timers run resumes in that same step, whereas Unity
            // resumes it after the next frame's Update.
            if (routine.MoveNext())
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal void RunTimers()
        {
            foreach (var r in routines.Where(r => Time.time >= r.wake).ToList())
            {
                routines.Remove(r);
                Resume(r.routine);
            }
            foreach (Invoke i in invokes.ToList())
                while (invokes.Contains(i) && Time.time >= i.next)
                {
                    i.next += i.rate;
                    Engine.Call(this, i.name, null);
                }
        }
    }

    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name, tag = "Untagged";
        public Transform transform;
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        /// <summary>
        /// This only sets the flag. Unity also sends OnEnable or OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string name, object value = null)
        {
            var receivers = components.OfType<MonoBehaviour>().Where(b => b.GetType().GetMethod(name) != null).ToList();
            // This throws here, whereas Unity's default only logs an error when nothing receives
            // the message.
            if (receivers.Count == 0)
                throw new MissingMethodException($"SendMessage {name} has no receiver on {this.name}!");
            foreach (MonoBehaviour b in receivers)
                Engine.Call(b, name, value);
        }
    }

    // The hosting: objects are made with new GameObject and AddComponent, then each Step is a frame.
    public static class Engine
    {
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (GameObject g in GameObject.all)
                foreach (Rigidbody body in g.components.OfType<Rigidbody>())
                    body.force = body.torque = new Vector3();
            foreach (MonoBehaviour b in Running())
                Ready(b);
            Send("FixedUpdate");
            Send("Update");
            foreach (MonoBehaviour b in Running().Where(b => b.gameObject.activeInHierarchy))
                b.RunTimers();
            Send("LateUpdate");
            Send("OnGUI");
            Input.EndFrame();
        }

        public static void Clear()
        {
            GameObject.all.Clear();
            Time.time = 0;
            Application.platform = default;
            Application.loadedLevelName = null;
            Input.mouseHeld = false;
            Input.touches = new Touch[0];
            Input.acceleration = new Vector3();
            Input.axes.Clear();
            Input.EndFrame();
        }

        static List<MonoBehaviour> Running() => GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        // Live behaviours get Start before their first message.
        static bool Ready(MonoBehaviour b)
        {
            if (!b.enabled || !b.gameObject.activeInHierarchy) return false;
            if (!b.started) { b.started = true; Call(b, "Start", null); }
            return true;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Running())
                if (Ready(b)) Call(b, message, null);
        }

        internal static void Call(MonoBehaviour b, string name, object value)
        {
            // Only public methods are found here. Unity also calls Start, Update and other
            // messages that are declared private.
            MethodInfo method = b.GetType().GetMethod(name);
            if (method == null) return;
            object result = method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
            if (result is IEnumerator routine) b.StartCoroutine(routine);
        }
    }
}
