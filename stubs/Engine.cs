// Stand-in for the Unity engine's object model: objects and their components, messages found by
// name, scene loading and the frame loop. Engine is the stand-in's own door for play/: it builds a
// scene for an index, runs a frame and holds a key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here; Unity's Instantiate also takes a component and
            // clones the object it sits on.
            var clone = ((GameObject)original).Clone(null);
            clone.name += "(Clone)";
            Engine.Awaken(clone);
            return clone;
        }

        /// <summary>
        /// The object and its children are marked destroyed at once, and a component passed in is
        /// ignored. Unity removes either one after the current frame's update.
        /// </summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.Destroy();

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.roots.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Attach(new T());
            Engine.Awaken(this);
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Awaken(this);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.rotation = transform.rotation;
            foreach (var component in components.Where(c => c != transform))
                clone.Attach(component.Copy());
            foreach (var child in transform.children)
                child.gameObject.Clone(clone.transform);
            return clone;
        }

        internal void Destroy()
        {
            foreach (var o in Tree().ToList())
                o.destroyed = true;
            transform.parent = null;
            Engine.roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>
        /// This is a shallow copy: a copied field that points at an object in the cloned tree still
        /// points at the original. Unity's Instantiate redirects such references to the copies.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();

        internal virtual void Step(float deltaTime) { }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.clock + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.target == this && i.method == methodName);

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        // Messages are found by name, private ones too, as the engine does.
        internal void Call(string methodName, object value = null)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A behaviour without the method is passed over, and when none has it this stub stays
            // silent. Unity's SendMessage by default reports a missing receiver.
            if (method == null)
                return;
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name} in {GetType().Name}.{methodName}: {e.InnerException.Message}");
            }
        }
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x + 0f:0.##}, {y + 0f:0.##}, {z + 0f:0.##})";
    }

    /// <summary>A rotation kept as Euler angles in degrees.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        // Turns a vector by z, then x, then y, as the engine applies Euler angles.
        public static Vector3 operator *(Quaternion rotation, Vector3 v)
        {
            var e = rotation.eulerAngles * (float)(Math.PI / 180);
            float cz = (float)Math.Cos(e.z), sz = (float)Math.Sin(e.z), cx = (float)Math.Cos(e.x), sx = (float)Math.Sin(e.x);
            float cy = (float)Math.Cos(e.y), sy = (float)Math.Sin(e.y);
            v = new Vector3(v.x * cz - v.y * sz, v.x * sz + v.y * cz, v.z);
            v = new Vector3(v.x, v.y * cx - v.z * sx, v.y * sx + v.z * cx);
            return new Vector3(v.x * cy + v.z * sy, v.y, v.z * cy - v.x * sy);
        }

        public override string ToString() => eulerAngles.ToString();
    }

    public class Transform : Component, IEnumerable<Transform>
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation;

        public Vector3 position
        {
            // The parent's rotation is left out: a child's offset adds straight to the parent's
            // position, while in Unity it turns with the parent.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // The local position is kept, so the world position moves with the new parent;
                // Unity's parent setter keeps the world position instead.
                if (parentTransform == null)
                    Engine.roots.Remove(gameObject);
                else
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null)
                    Engine.roots.Add(gameObject);
                else
                    value.children.Add(this);
            }
        }

        public void Translate(float x, float y, float z) => localPosition += rotation * new Vector3(x, y, z);

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);

        public IEnumerator<Transform> GetEnumerator() => children.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class Engine
    {
        /// <summary>Builds the objects of scene n; play/ sets it.</summary>
        public static Action<int> BuildScene;
        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double clock;
        internal static Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static int? pendingLevel;
        static bool building;

        /// <summary>Every object of the scene, each parent before its children.</summary>
        public static IEnumerable<GameObject> Objects => roots.ToList().SelectMany(o => o.Tree());

        /// <summary>Presses a key and holds it for the next frames.</summary>
        public static void Hold(KeyCode key, int frames = 1)
        {
            held[key] = frames;
            pressed.Add(key);
        }

        /// <summary>Drops every object not kept by DontDestroyOnLoad, builds scene n, then wakes it.</summary>
        public static void Load(int level)
        {
            foreach (var root in roots.Where(o => !o.kept).ToList())
                root.Destroy();
            invokes.RemoveAll(i => i.target.gameObject.destroyed);
            Application.loadedLevel = level;
            Console.WriteLine("scene " + level + " loaded");
            building = true;
            BuildScene(level);
            building = false;
            foreach (var root in roots.ToList())
                Awaken(root);
        }

        // Awake runs once, when an object is first active in the hierarchy, once its scene is built.
        internal static void Awaken(GameObject obj)
        {
            if (building)
                return;
            foreach (var behaviour in obj.Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            }
        }

        static bool Live(Component c) => c.gameObject.activeInHierarchy && !c.gameObject.destroyed;

        /// <summary>Runs one frame of 1/60 s: Start, Update, physics, due invokes, then a requested scene load.
        /// Returns true when a scene was loaded.</summary>
        public static bool Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            var active = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            var behaviours = active.OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours.Where(Live))
                behaviour.Call("Update");
            // Physics steps here run after Update, while Unity runs its fixed physics steps before
            // Update.
            foreach (var component in active)
                component.Step(Time.deltaTime);
            clock += Time.deltaTime;
            // Invokes count scaled time, still fire on inactive objects, and are dropped with their object.
            while (true)
            {
                invokes.RemoveAll(i => i.target.gameObject.destroyed);
                int next = -1;
                for (int i = 0; i < invokes.Count; i++)
                    if (invokes[i].due <= clock + 1e-6 && (next < 0 || invokes[i].due < invokes[next].due))
                        next = i;
                if (next < 0)
                    break;
                var invoke = invokes[next];
                invokes.RemoveAt(next);
                invoke.target.Call(invoke.method);
            }
            pressed.Clear();
            foreach (var key in held.Keys.ToList())
                if (--held[key] <= 0)
                    held.Remove(key);
            if (pendingLevel is not int level)
                return false;
            pendingLevel = null;
            Load(level);
            return true;
        }
    }
}
