// Stand-in for the Unity engine's built-in components and services: plain data holders for
// sprites, rendering, 2D bodies and colliders, audio and particles (nothing is drawn, played or
// simulated: the host delivers contacts), the orthographic Camera, Screen, Input set by the host,
// PlayerPrefs kept in a plain text file, and Resources holding what the scene registered.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Vector2 size;
        public Sprite(string name, Vector2 size) { this.name = name; this.size = size; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds
        {
            get
            {
                Vector2 size = sprite != null ? sprite.size : Vector2.zero;
                // The centre and size come from position and scale only, unlike Unity, where
                // renderer bounds also follow the sprite's pivot and the object's rotation.
                return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(transform.localScale.x), size.y * Mathf.Abs(transform.localScale.y)));
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float halfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2 * halfWidth, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3((w.x - p.x) / (2 * halfWidth) + 0.5f, (w.y - p.y) / (2 * orthographicSize) + 0.5f, w.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 and settable, unlike Unity, where width and height are read-only
        /// and give the window size.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    /// <summary>The mouse, set by the host: a press or release counts as Down or Up for one frame.</summary>
    public static class Input
    {
        static bool held, pendingDown, pendingUp, down, up;
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Only button 0 is ever reported, unlike Unity, which also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static void SetMouseButton(bool pressed)
        {
            if (pressed == held) return;
            held = pressed;
            if (pressed) pendingDown = true; else pendingUp = true;
        }

        internal static void BeginFrame() { down = pendingDown; up = pendingUp; pendingDown = pendingUp = false; }
        internal static void EndFrame() { down = up = false; }
        internal static void Reset() { held = pendingDown = pendingUp = down = up = false; mousePosition = Vector3.zero; }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public Vector2 centerOfMass;

        /// <summary>
        /// Velocity changes at once, unlike Unity, which applies added forces at the next physics
        /// step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime) / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public virtual Vector2 extent => Vector2.zero;
        public Bounds bounds => new Bounds(transform.position + (Vector3)offset, new Vector3(extent.x * Mathf.Abs(transform.localScale.x), extent.y * Mathf.Abs(transform.localScale.y)));
    }

    /// <summary>Takes the size of its object's sprite until a size is set, as Unity sizes a new one.</summary>
    public class BoxCollider2D : Collider2D
    {
        Vector2 setSize;
        bool sized;

        public Vector2 size
        {
            get
            {
                if (sized) return setSize;
                SpriteRenderer renderer = GetComponent<SpriteRenderer>();
                return renderer != null && renderer.sprite != null ? renderer.sprite.size : Vector2.one;
            }
            set { setSize = value; sized = true; }
        }

        public override Vector2 extent => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override Vector2 extent => new Vector2(radius * 2, radius * 2);
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, unlike Unity, where
        /// it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public int particleCount;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// The count only grows, unlike Unity, where particles die and particleCount falls.
        /// </summary>
        public void Emit(int count) => particleCount += count;
        public void Play() => isPlaying = true;
    }

    /// <summary>
    /// Saved values in a plain text (JSON) file at <see cref="path"/>, written on every change so
    /// that they last from one run to the next.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = System.Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.json";
        static string loadedFrom;
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        static Dictionary<string, string> strings = new Dictionary<string, string>();

        class Saved
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        static void Load()
        {
            if (loadedFrom == path) return;
            loadedFrom = path;
            Saved saved = File.Exists(path) ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(path)) : null;
            ints = saved?.ints ?? new Dictionary<string, int>();
            strings = saved?.strings ?? new Dictionary<string, string>();
        }

        static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(new Saved { ints = ints, strings = strings }));

        public static int GetInt(string key, int defaultValue = 0) { Load(); return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { Load(); return strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { Load(); return ints.ContainsKey(key) || strings.ContainsKey(key); }
        public static void SetInt(string key, int value) { Load(); strings.Remove(key); ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Load(); ints.Remove(key); strings[key] = value; Save(); }
    }

    /// <summary>Holds what the loaded scene registered; a missing asset loads as null, as in Unity.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) => assets[path] = asset;
        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        internal static void Clear() => assets.Clear();
    }
}
