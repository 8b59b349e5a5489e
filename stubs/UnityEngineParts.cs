// Plain stand-in of the Unity engine, continued: static services, the components that the game
// uses (art, sound and physics as plain data) and the sub-namespaces. Written from the callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random source = new System.Random();
        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => source.Next(min, max);
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    /// <summary>Kept in memory; the player reads and writes them on disk.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The stand-in's own: every key with its int or string value.</summary>
        public static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.frameTime * timeScale;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void Quit() => quitting?.Invoke();
    }

    public static class Input
    {
        /// <summary>Set by the player.</summary>
        public static Vector3 mousePosition;
    }

    /// <summary>Screen coordinates are world coordinates.</summary>
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>A blank placeholder for art: a name only.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A blank placeholder for sound: a name only.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>A disabled source does not play; a new clip stops it.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        AudioClip sound;
        public AudioClip clip { get => sound; set { sound = value; playing = false; } }
        public bool isPlaying => playing && enabled;
        public void Play() => playing = enabled;
    }

    /// <summary>Keeps the parameters; a trigger reads as a bool that was set.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void SetTrigger(string name) => bools[name] = true;
    }

    public class BoxCollider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>2D physics is not rebuilt: a force only adds to the velocity.</summary>
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1, drag, angularDrag;
        public Vector2 velocity;
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The stand-in's own: the scene builders by index, registered by the player.</summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        /// <summary>Removes the old scene's objects, builds the new one, then Awake, OnEnable and Start.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(builders[sceneBuildIndex]);
    }
}
