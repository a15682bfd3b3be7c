// Stand-in for the Unity engine: time, input, the application and the frame loop that runs the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { E, Q, R, Tab, Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        // What is held, and what was pressed or released since the last frame.
        static readonly HashSet<object> held = new HashSet<object>(), pressed = new HashSet<object>(), released = new HashSet<object>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector2[] touches = new Vector2[0];

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
        /// <summary>
        /// Gives the host's value at once, unlike Unity, where keyboard axes move toward it
        /// gradually by their sensitivity and gravity settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetMouseButtonDown(int button) => pressed.Contains(button);
        public static bool GetMouseButtonUp(int button) => released.Contains(button);
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => new Touch { position = touches[index] };

        // The host's side: what is held from now on.
        public static void SetKey(KeyCode key, bool down) => Set(key, down);
        public static void SetMouseButton(int button, bool down) => Set(button, down);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetTouches(params Vector2[] positions) => touches = positions;

        static void Set(object key, bool down)
        {
            if (down && held.Add(key)) pressed.Add(key);
            if (!down && held.Remove(key)) released.Add(key);
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            released.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            axes.Clear();
            touches = new Vector2[0];
            mousePosition = Vector3.zero;
            EndFrame();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1280 here; Unity reports the current width of the screen or window in pixels.
        /// </summary>
        public static int width => 1280;
    }

    public static class Application
    {
        /// <summary>
        /// Here the flag stops Frame from running any further frame; in the Unity editor the call
        /// is ignored.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The engine's part: the scene's objects and the frame loop that runs their scripts.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Object> destroyed = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        public static bool quit;

        /// <summary>Empties the scene and the input for a new start.</summary>
        public static void Reset()
        {
            objects.Clear();
            started.Clear();
            destroyed.Clear();
            touching.Clear();
            quit = false;
            Time.frameCount = 0;
            Input.Reset();
        }

        /// <summary>Runs one frame; false once the game has quit.</summary>
        public static bool Frame(float deltaTime)
        {
            if (quit) return false;
            Time.deltaTime = deltaTime;
            // Only Start, Update and the three trigger messages are ever sent here; unlike Unity,
            // Awake, OnEnable, FixedUpdate and LateUpdate are never called.
            foreach (var s in Scripts().Where(s => !started.Contains(s)))
                if (Runs(s))
                {
                    started.Add(s);
                    Send(s, "Start");
                }
            Move();
            Triggers();
            foreach (var s in Scripts().Where(started.Contains))
                if (Runs(s)) Send(s, "Update");
            foreach (var o in destroyed) Remove(o);
            destroyed.Clear();
            Input.EndFrame();
            Time.frameCount++;
            return !quit;
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        static bool Runs(MonoBehaviour s) => s.enabled && objects.Contains(s.gameObject) && s.gameObject.activeInHierarchy;

        static void Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args.Length == m.GetParameters().Length ? args : null, null);
        }

        // Rigidbodies move by their velocity, agents walk straight to their destination.
        static void Move()
        {
            foreach (var o in objects.Where(o => o.activeInHierarchy).ToList())
            {
                var body = o.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic)
                {
                    if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
                    o.transform.position += body.velocity * Time.deltaTime;
                }
                var agent = o.GetComponent<NavMeshAgent>();
                if (agent != null && agent.enabled && agent.destination is Vector3 target)
                {
                    var remaining = target - o.transform.position;
                    float step = agent.speed * Time.deltaTime, distance = remaining.magnitude;
                    o.transform.position = distance <= step ? target : o.transform.position + remaining * (step / distance);
                }
            }
        }

        static bool Live(Collider c) => c.enabled && objects.Contains(c.gameObject) && c.gameObject.activeInHierarchy;

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            Vector3 ha = a.halfSize, hb = b.halfSize;
            return Math.Abs(pa.x - pb.x) < ha.x * sa.x + hb.x * sb.x
                && Math.Abs(pa.y - pb.y) < ha.y * sa.y + hb.y * sb.y
                && Math.Abs(pa.z - pb.z) < ha.z * sa.z + hb.z * sb.z;
        }

        // Each pair of overlapping colliders gets Enter, then Stay, then Exit when they part;
        // a pair whose collider is gone is dropped with no message.
        static void Triggers()
        {
            var colliders = objects.SelectMany(o => o.components.OfType<Collider>()).Where(Live).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var order = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || a.transform.IsAncestorOf(b.transform) || b.transform.IsAncestorOf(a.transform)) continue;
                    // Unlike Unity, no Rigidbody or isTrigger setting is needed: any two live,
                    // overlapping colliders on unrelated objects form a trigger pair, and the
                    // overlap test uses axis-aligned boxes that ignore rotation.
                    if (Overlap(a, b) && now.Add((a, b))) order.Add((a, b));
                }
            foreach (var pair in order)
                Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && Live(p.Item1) && Live(p.Item2)).ToList())
                Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider a, Collider b) pair, string message)
        {
            foreach (var s in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (pair.a.gameObject.activeInHierarchy) Send(s, message, pair.b);
            foreach (var s in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (pair.b.gameObject.activeInHierarchy) Send(s, message, pair.a);
        }

        internal static void Destroy(Object obj) => destroyed.Add(obj);

        static void Remove(Object obj)
        {
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var o = (GameObject)obj;
            o.transform.SetParentLocal(null);
            Forget(o);
        }

        static void Forget(GameObject o)
        {
            objects.Remove(o);
            foreach (var child in o.transform.children) Forget(child.gameObject);
        }

        // Clones the object with its children and components, with no parent, at the given place;
        // references to the original's own objects point at the clone's.
        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var clone = Copy(root, null, copies);
            clone.name = root.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(pair.Key);
                        if (value is Object reference && copies.TryGetValue(reference, out var copy)) value = copy;
                        field.SetValue(pair.Value, value);
                    }
            return (T)copies[original];
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> copies)
        {
            var c = new GameObject(o.name, o.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = o.tag, active = o.active };
            copies[o] = c;
            copies[o.transform] = c.transform;
            c.transform.SetParentLocal(parent);
            c.transform.localPosition = o.transform.localPosition;
            c.transform.localRotation = o.transform.localRotation;
            c.transform.localScale = o.transform.localScale;
            foreach (var comp in o.components.Where(x => !(x is Transform)))
                copies[comp] = c.AddComponent(comp.GetType());
            foreach (var child in o.transform.children.ToList())
                Copy(child.gameObject, c.transform, copies);
            return c;
        }
    }
}
