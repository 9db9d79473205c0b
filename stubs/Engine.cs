// Stand-in for the engine's frame loop and its input, time, screen, level and physics services
// (namespace UnityEngine). The engine can't be had here: a host program (example/) builds the
// levels, sets the input and calls Engine.Frame once a frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            internal MonoBehaviour Target;
            internal string Method;
            internal float Due, Rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pendingLevel, loadedLevel = string.Empty;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static GameObject hovered;
        static int frame;
        const float Late = 1e-4f;

        // Where the engine's console writes: a script's exceptions.
        public static TextWriter Log = Console.Out;

        // The host's builder: makes the objects of the level with that name.
        static Action<string> Builder;

        // The object that the host says is under the pointer.
        public static GameObject Pointed;

        public static bool QuitRequested { get; internal set; }

        // The level's objects, inactive ones too.
        public static IReadOnlyList<GameObject> All => objects;

        internal static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

        // Clears the engine (not the scripts' statics) and loads the first level.
        public static void Start(Action<string> builder, string level)
        {
            Builder = builder;
            frame = 0;
            Time.time = 0;
            QuitRequested = false;
            // The seed is fixed at 1, so every run draws the same numbers; Unity seeds randomly
            // each run.
            Random.Source = new System.Random(1);
            Input.Held.Clear();
            Input.Axes.Clear();
            Input.Begin();
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            Screen.lockCursor = false;
            Screen.showCursor = true;
            Load(level);
        }

        /// <summary>
        /// Unlike Unity, no FixedUpdate, LateUpdate, OnEnable or OnDestroy is ever sent.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            Input.Begin();
            foreach (var script in Scripts()) Awake(script);
            foreach (var script in Scripts())
                if (script.awoken && !script.started && script.enabled && Live(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            foreach (var script in Scripts())
                if (script.started && script.enabled && Live(script)) Call(script, "Update");
            MouseMessages();
            foreach (var timer in timers.ToList())
            {
                if (!timer.Target) timers.Remove(timer);
                else if (Time.time >= timer.Due - Late)
                {
                    if (timer.Rate > 0) timer.Due += timer.Rate; else timers.Remove(timer);
                    Call(timer.Target, timer.Method);
                }
            }
            foreach (var coroutine in coroutines.ToList())
            {
                // A coroutine stops only when its script is destroyed; Unity also stops it when
                // the object is deactivated.
                if (!coroutine.Target) coroutines.Remove(coroutine);
                else if (frame > coroutine.Frame && Time.time >= coroutine.Due - Late) Step(coroutine);
            }
            foreach (var component in Objects.SelectMany(o => o.components).ToList())
            {
                if (component is Animation animation) animation.Advance(Time.deltaTime);
                if (component is AudioSource source) source.Advance(Time.deltaTime);
                if (component is Rigidbody body) body.Advance(Time.deltaTime);
            }
            foreach (var obj in destroyQueue.ToList()) Kill(obj);
            destroyQueue.Clear();
            if (pendingLevel != null) Load(pendingLevel);
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static bool Live(Component component) => component && component.gameObject.activeInHierarchy;

        internal static void Awake(MonoBehaviour script)
        {
            // Awake comes on the next Frame, not when the object is made as in Unity.
            if (script.awoken || !Live(script)) return;
            script.awoken = true;
            Call(script, "Awake");
        }

        static void MouseMessages()
        {
            // Only an object with an enabled GUITexture gets mouse messages here; Unity also sends
            // them to colliders.
            var target = Pointed is not null && Pointed.activeInHierarchy && Pointed.guiTexture is GUITexture texture && texture.enabled ? Pointed : null;
            if (!ReferenceEquals(target, hovered))
            {
                if (hovered) Send(hovered, "OnMouseExit");
                hovered = target;
                if (target is not null) Send(target, "OnMouseEnter");
            }
            if (target is null) return;
            Send(target, "OnMouseOver");
            if (Input.GetMouseButtonDown(0)) Send(target, "OnMouseDown");
            // OnMouseUp needs the pointer still over the object, and OnMouseDrag is never sent;
            // Unity sends OnMouseUp to the pressed object wherever the button is released.
            if (Input.GetMouseButtonUp(0)) Send(target, "OnMouseUp");
        }

        static void Send(GameObject target, string message)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
                if (script.enabled) Call(script, message);
        }

        // Messages are found by name on the script's own class.
        internal static void Call(MonoBehaviour script, string name)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method == null) return;
            try
            {
                var result = method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
                if (result is System.Collections.IEnumerator routine) script.StartCoroutine_Auto(routine);
            }
            catch (Exception ex)
            {
                Report(script, name, ex);
            }
        }

        static void Report(MonoBehaviour script, string name, Exception ex) =>
            Log.WriteLine($"exception {script.GetType().Name}.{name}: {ex.Message} ({ex.GetType().Name}{ex.StackTrace?.Split('\n')[0].Replace("   at", " at")})");

        internal static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.Routine.MoveNext();
            }
            catch (Exception ex)
            {
                Report(coroutine.Target, "coroutine", ex);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            // Yielding anything but WaitForSeconds, even a coroutine, resumes on the next frame;
            // Unity waits for a yielded coroutine to end.
            coroutine.Due = Time.time + (coroutine.Routine.Current is WaitForSeconds wait ? wait.Seconds : 0);
            coroutine.Frame = frame;
            if (!coroutines.Contains(coroutine)) coroutines.Add(coroutine);
        }

        static void Kill(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        // The level's objects go and the host's builder makes the new ones; statics stay.
        public static void Load(string level)
        {
            // Old objects go without OnDestroy, which Unity would send.
            foreach (var go in objects.ToList()) Kill(go);
            timers.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            hovered = Pointed = null;
            pendingLevel = null;
            loadedLevel = level;
            Builder(level);
        }
    }

    /// <summary>
    /// Only eight keys, numbered from 0; Unity has many more, with Escape at 27.
    /// </summary>
    public enum KeyCode { Escape, Space, LeftShift, C, E, F, Q, R }

    // State that the host sets: keys by KeyCode name or "1" to "4", "mouse0" and "mouse1", axes by name.
    public static class Input
    {
        public static readonly HashSet<string> Held = new HashSet<string>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        static HashSet<string> previous = new HashSet<string>(), now = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }

        internal static void Begin()
        {
            previous = now;
            now = new HashSet<string>(Held);
        }

        public static bool GetKey(string name) => now.Contains(name);
        public static bool GetKeyDown(string name) => now.Contains(name) && !previous.Contains(name);
        public static bool GetKeyUp(string name) => !now.Contains(name) && previous.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(key.ToString());
        public static bool GetMouseButton(int button) => GetKey("mouse" + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse" + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp("mouse" + button);

        // The button Jump is the Space key.
        public static bool GetButtonDown(string name) => name == "Jump" && GetKeyDown(KeyCode.Space);

        /// <summary>
        /// An unknown axis gives 0; Unity throws for an axis the Input Manager lacks.
        /// </summary>
        public static float GetAxis(string name) => Axes.TryGetValue(name, out var value) ? value : 0;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 s per frame, where Unity measures the real frame time.
        /// </summary>
        public static float deltaTime => 1f / 60f;

        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1024 by 768; Unity reports the window's size.
        /// </summary>
        public static int width => 1024;
        public static int height => 768;
        public static bool lockCursor { get; set; }
        public static bool showCursor { get; set; } = true;
    }

    public static class Application
    {
        public static string loadedLevelName => Engine.loadedLevel;

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) => Engine.pendingLevel = name;

        public static void Quit() => Engine.QuitRequested = true;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider collider;
    }

    // Colliders are spheres round their object's position; the ground is the plane y = 0.
    public static class Physics
    {
        static IEnumerable<Collider> Colliders() =>
            Engine.Objects.SelectMany(o => o.components).OfType<Collider>().Where(c => c.enabled && c).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = default;
            var dir = direction.normalized;
            float nearest = float.MaxValue;
            foreach (var collider in Colliders())
            {
                var center = collider.transform.position;
                var offset = origin - center;
                float c = Vector3.Dot(offset, offset) - collider.radius * collider.radius;
                if (c <= 0) continue;
                float b = Vector3.Dot(offset, dir), disc = b * b - c;
                if (disc < 0) continue;
                float t = -b - MathF.Sqrt(disc);
                if (t < 0 || t > distance || t >= nearest) continue;
                nearest = t;
                hit.point = origin + dir * t;
                hit.normal = (hit.point - center).normalized;
                hit.collider = collider;
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
    }
}
