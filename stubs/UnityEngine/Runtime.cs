// Stand-in for the Unity engine's run-time services and built-in components (Time, Input,
// Debug, PlayerPrefs, Resources, assets, Camera, Animator, AudioSource, SpriteRenderer,
// Rigidbody2D, colliders). Physics, rendering, animation and sound are not simulated: the
// components keep their values, and sounds are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        D,
        J,
        P,
        Space,
        Alpha0
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.FrameTime * timeScale;
        public static float time => (float)Engine.time;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
        public static void LogError(object message) => Engine.Out.WriteLine("Error: " + message);
    }

    /// <summary>
    /// Kept in memory and written to PrefsPath on Save (and when the host quits).
    /// </summary>
    public static class PlayerPrefs
    {
        public static string PrefsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RainDropPlayer", "PlayerPrefs.txt");
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    Load();
                }
                return values;
            }
        }

        internal static void Load()
        {
            values = File.Exists(PrefsPath) ? File.ReadAllLines(PrefsPath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(PrefsPath)));
            File.WriteAllLines(PrefsPath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    /// <summary>
    /// Text from Resources/path.json, a blank sprite where Resources/path.png exists, and the
    /// prefabs that the host registered; null for anything else.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab as T : null;
            }
            string file = Path.Combine(Engine.ResourcesPath, path + (typeof(T) == typeof(TextAsset) ? ".json" : ".png"));
            if (!File.Exists(file))
            {
                return null;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
            }
            return typeof(T) == typeof(Sprite) ? new Sprite(Path.GetFileName(path)) as T : null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void Play() => Engine.Out.WriteLine("music: " + clip?.name + (mute ? " (muted)" : ""));

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            Engine.Out.WriteLine("sound: " + clip?.name);
        }
    }

    /// <summary>
    /// An orthographic camera on a 1920 x 1080 screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth => 1920;
        public int pixelHeight => 1080;

        public static Camera main => Engine.FindActive(go => go.tag == "MainCamera" && go.GetComponent<Camera>()?.enabled == true)?.GetComponent<Camera>();

        /// <summary>
        /// Maps the screen point linearly around the camera's position at 2 × orthographicSize /
        /// 1080 world units per pixel, so (960, 540) gives the camera's x and y; unlike Unity, the
        /// camera's rotation is ignored and the input z comes back unchanged instead of being taken
        /// as a distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unitsPerPixel, centre.y + (position.y - pixelHeight / 2f) * unitsPerPixel, position.z);
        }
    }

    /// <summary>
    /// Keeps its parameters and the state last played; no animation runs.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        [NonSerialized]
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized]
        internal string state;

        /// <summary>
        /// A trigger stays in parameters until something clears it, whereas Unity resets a trigger
        /// once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = "trigger";
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void Play(string stateName) => state = stateName;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>
    /// Keeps its velocity and body type; nothing moves it.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Changes velocity at once as if the mass were 1, and for Force by the unscaled frame
            // time; Unity divides by the body's mass and applies the change in its physics step.
            velocity += mode == ForceMode2D.Impulse ? force : force * Engine.FrameTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public class AsyncOperation
    {
        internal string scene;

        public float progress { get; internal set; }
    }
}
