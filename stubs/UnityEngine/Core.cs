// Stand-in for the Unity engine (see README.md): objects, components, transforms, scripts and the frame loop
// that the console player in play/ steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public static GameObject Instantiate(GameObject original) => Engine.Clone(original, null);
        /// <summary>
        /// Only GameObjects can be passed, as a component fails the cast; Unity's Destroy also
        /// removes a single component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroying.Add(((GameObject)obj, Engine.now + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;

        // ui: the object gets a RectTransform, as the engine's UI objects do.
        public GameObject(string name, bool ui = false)
        {
            this.name = name;
            transform = ui ? new RectTransform() : new Transform();
            transform.go = this;
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; Unity would also call OnEnable or OnDisable, which this engine never
        /// calls.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { go = this };
            components.Add(c);
            if (inScene) Engine.Awake(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public T GetComponent<T>() where T : class => go.GetComponent<T>();

        public void SendMessage(string methodName, object value)
        {
            // A method no component has is skipped silently, while Unity by default logs an error
            // when nothing receives it.
            foreach (var c in go.components.ToList()) Engine.Call(c, methodName, value);
        }

        internal Component CopyTo(GameObject target)
        {
            var copy = (Component)MemberwiseClone();
            copy.go = target;
            if (copy is MonoBehaviour m) m.ResetState();
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent => parentTransform;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
        }

        // Along and about the object's own axes.
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(float x, float y, float z) => localRotation *= Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);
        /// <summary>
        /// Matches a direct child's exact name only; Unity's Find also follows a path such as
        /// "a/b".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.go.name == n);
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<(IEnumerator routine, double at)> routines;
        internal List<(string method, double at, float rate)> invokes;
        public MonoBehaviour() => ResetState();

        internal void ResetState()
        {
            started = false;
            routines = new List<(IEnumerator, double)>();
            invokes = new List<(string, double, float)>();
        }

        /// <summary>
        /// Returns nothing, while Unity returns a Coroutine that can be passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Engine.now + (routine.Current is WaitForSeconds w ? w.seconds : 1e-5)));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Engine.now + time, repeatRate));
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
    }

    /// <summary>The stand-in's own frame loop and scene list, driven by the player in play/.</summary>
    public static class Engine
    {
        const double Early = 1e-6;
        public static double now;
        public static int scene;
        public static Action[] sceneBuilders;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject target, double at)> destroying = new List<(GameObject, double)>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> toAwake;

        /// <summary>Takes an object and its children out of the scene, to be kept as a prefab.</summary>
        public static GameObject Prefab(GameObject g)
        {
            Remove(g);
            return g;
        }

        public static void Load(int index)
        {
            foreach (var g in objects.ToList()) Remove(g);
            destroying.Clear();
            touching.Clear();
            scene = index;
            toAwake = new List<Component>();
            sceneBuilders[index]();
            var awake = toAwake;
            toAwake = null;
            foreach (var c in awake) if (c.go.inScene) Call(c, "Awake");
        }

        /// <summary>
        /// Unity also calls LateUpdate, FixedUpdate, OnEnable, OnDisable and OnDestroy. Here a
        /// frame calls only Start, Update, due coroutines and invokes, and OnTriggerEnter2D, and
        /// removal calls nothing.
        /// </summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            now += dt;
            var scripts = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var m in scripts.Where(m => !m.started)) { m.started = true; Call(m, "Start"); }
            foreach (var m in scripts.Where(m => m.go.activeInHierarchy)) Call(m, "Update");
            foreach (var m in scripts)
            {
                foreach (var r in m.routines.ToList().Where(r => now + Early >= r.at))
                {
                    m.routines.Remove(r);
                    m.StartCoroutine(r.routine);
                }
                foreach (var i in m.invokes.ToList().Where(i => now + Early >= i.at))
                {
                    if (!m.invokes.Remove(i)) continue;
                    m.invokes.Add((i.method, i.at + i.rate, i.rate));
                    Call(m, i.method);
                }
            }
            Triggers();
            foreach (var d in destroying.ToList().Where(d => now + Early >= d.at))
            {
                destroying.Remove(d);
                Remove(d.target);
            }
            Input.mouseButtonDown = false;
            Input.scrollWheel = 0;
            EventSystem.pressOnUI = false;
        }

        // A pair of colliders whose boxes begin to overlap tells the scripts of both objects.
        static void Triggers()
        {
            var boxes = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
                .Select(c => (c, p: c.transform.position)).ToArray();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    var (a, p) = boxes[i];
                    var (b, q) = boxes[j];
                    // Boxes ignore rotation and scale, and any two colliders trigger without the
                    // Rigidbody2D and isTrigger that Unity needs. No exit event is sent.
                    if (Math.Abs(p.x - q.x) * 2 >= a.size.x + b.size.x || Math.Abs(p.y - q.y) * 2 >= a.size.y + b.size.y) continue;
                    overlapping.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var s in a.go.components.ToList()) Call(s, "OnTriggerEnter2D", b);
                    foreach (var s in b.go.components.ToList()) Call(s, "OnTriggerEnter2D", a);
                }
            touching.Clear();
            touching.UnionWith(overlapping);
        }

        internal static void Awake(Component c)
        {
            if (toAwake != null) toAwake.Add(c);
            else Call(c, "Awake");
        }

        internal static void Call(Component c, string name, object arg = null)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = c.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + (parent == null ? "(Clone)" : ""), original.transform is RectTransform) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.SetParent(parent, false);
            copy.components.AddRange(original.components.Select(c => c.CopyTo(copy)));
            foreach (var child in original.transform.children.ToList()) Clone(child.gameObject, copy.transform);
            if (parent == null) foreach (var g in Tree(copy).ToList()) foreach (var c in g.components) Awake(c);
            return copy;
        }

        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));

        static void Remove(GameObject g)
        {
            g.transform.SetParent(null, false);
            foreach (var o in Tree(g).ToList())
            {
                o.inScene = false;
                objects.Remove(o);
            }
        }
    }
}
