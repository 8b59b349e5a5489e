// Plain stand-in of the Unity engine, written from the callers: only the members that the game,
// the DOTween replacement, the player and the tests call. Art and sound are names only; 2D physics
// and rendering are not rebuilt. The lifecycle (Awake, OnEnable, Start, Update, coroutines) is
// run as Unity runs it; Engine.Run is the stand-in's own call that runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    /// <summary>Holds the Euler angles only.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public class HideInInspector : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies the object, its children and its components' fields; the clone is awoken at once.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = Clone((GameObject)original, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return clone;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            var clone = new GameObject(source.name) { active = source.active };
            clone.transform.parent = parent;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.rotation = source.transform.rotation;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType());
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(component);
                        // Each field is copied as it stands, so a reference into the original's
                        // own hierarchy still points at the original afterwards. Unity instead
                        // repoints such references to the clone. Event listeners are dropped here,
                        // where Unity copies them.
                        field.SetValue(copy, value is Events.UnityEvent ? new Events.UnityEvent() : value);
                    }
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (var child in source.transform.children) Clone(child.gameObject, clone.transform);
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Passing a component does nothing here, whereas Unity removes it. A GameObject is
            // removed at once, while Unity waits until the end of the current frame.
            if (!(obj is GameObject go)) return;
            go.transform.parent = null;
            Engine.Remove(go);
            Engine.StopDead();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, destroyed;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Wake(this);
            // No OnDisable is called here when an object goes inactive, though Unity calls it.
            if (was && !activeInHierarchy) Engine.StopDead();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // While a scene is loading, the added behaviour's Awake waits for Engine.Load. Unity
            // runs Awake inside AddComponent itself.
            if (component is MonoBehaviour behaviour && activeInHierarchy) Engine.Awaken(behaviour);
            return component;
        }

        public void SendMessage(string methodName)
        {
            // A method that no component defines is silently skipped here. Unity's default
            // SendMessage logs an error when nothing receives the message.
            foreach (var component in components.ToArray()) Engine.Call(component, methodName);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

        /// <summary>This object's components and those of its active descendants.</summary>
        public T[] GetComponentsInChildren<T>() => Tree(gameObject).SelectMany(o => o.components.OfType<T>()).ToArray();

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => Tree(c.gameObject)));
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName) => Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName));

        public void StartCoroutine(string methodName, object value) => Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName, value));
    }

    /// <summary>Position is the parent's position plus localPosition; scale and rotation are not composed.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The stand-in's own frame runner and lifecycle; not Unity's.</summary>
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public double resumeAt; }

        internal const float frameTime = 0.02f;
        internal static bool loading;
        static double clock;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();

        /// <summary>The loaded scene's root objects.</summary>
        public static GameObject[] roots => objects.Where(o => o.transform.parent == null).ToArray();

        /// <summary>Runs the pending Starts, then the frames for that many seconds at 0.02 s a frame.</summary>
        public static void Run(float seconds)
        {
            StartPending();
            for (int frame = (int)Math.Round(seconds / frameTime); frame > 0; frame--)
            {
                clock += Time.deltaTime;
                StartPending();
                foreach (var behaviour in Live())
                    if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
                foreach (var routine in routines.ToArray())
                    if (routines.Contains(routine) && routine.resumeAt <= clock + 1e-6) Step(routine);
            }
        }

        internal static void Load(Action build)
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear();
            routines.Clear();
            loading = true;
            build();
            loading = false;
            foreach (var root in roots) Wake(root);
            StartPending();
        }

        static MonoBehaviour[] Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        static void StartPending()
        {
            for (MonoBehaviour[] due; (due = Live().Where(b => b.awoken && !b.started && b.enabled).ToArray()).Length > 0;)
                foreach (var behaviour in due)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
        }

        /// <summary>Awake (the first time) and OnEnable on an object that became active, and its active descendants.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray()) Awaken(behaviour);
            foreach (var child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (loading) return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled) Call(behaviour, "OnEnable");
        }

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.transform.children) Remove(child.gameObject);
        }

        /// <summary>Coroutines stop when their object is deactivated or destroyed.</summary>
        internal static void StopDead() => routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext()) routines.Remove(routine);
            else routine.resumeAt = clock + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
        }

        /// <summary>Calls the named method, private ones too, when the target has it.</summary>
        internal static object Call(object target, string methodName, params object[] args)
        {
            return target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }
    }
}
