// Stand-in of Unity's built-in components and services: rendering, sound, 2D colliders, camera,
// screen, input, time, log. Nothing is drawn or heard: what a person would see or hear is printed
// by Player.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads the size from a PNG header; other data gives Unity's 8x8 error texture.</summary>
        internal static Texture2D FromPng(byte[] data, string name)
        {
            bool png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            int Read(int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
            return new Texture2D(png ? Read(16) : 8, png ? Read(20) : 8) { name = name };
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        internal override string Describe() => "sprite " + (sprite == null ? "none" : sprite.name);
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Keeps only the name, ignoring length, channels and frequency, unlike Unity's clip.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, since no clip ever runs out here, unlike Unity, where
        /// it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Player.Sound(clip); }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Player.Sound(clip);
    }

    /// <summary>A box of the given size round the object's world position.</summary>
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Unity's Collider2D has no size; this one works as a box collider.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
        internal override string Describe() => enabled ? "collider" : "collider off";

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        internal override string Describe() => positions.Length == 0 ? null : "line " + string.Join("-", positions.Select(p => ((Vector2)p).ToString()));
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Plays no clips. The scene gives it the clips' animation events per trigger: each is sent, as a
    /// message with its string argument, that many seconds after SetTrigger.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly List<(string trigger, float time, string method, string argument)> events = new List<(string, float, string, string)>();

        public void AddEvent(string trigger, float time, string method, string argument) => events.Add((trigger, time, method, argument));

        public void SetTrigger(string name)
        {
            foreach (var e in events.Where(e => e.trigger == name))
                Player.Schedule(this, e.time, () =>
                {
                    if (enabled && gameObject.activeInHierarchy) Player.SendAll(gameObject, e.method, e.argument);
                });
        }
    }

    /// <summary>Orthographic; the screen's height spans twice orthographicSize.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Always orthographic here, whereas a new Unity camera is perspective.
        /// </summary>
        public float orthographicSize = 5;
        /// <summary>
        /// Takes the first camera on an active object, with no MainCamera tag check, unlike Unity.
        /// </summary>
        public static Camera main => Player.Active().Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float UnitsPerPixel => orthographicSize * 2 / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3((s.x - Screen.width / 2f) * UnitsPerPixel + c.x, (s.y - Screen.height / 2f) * UnitsPerPixel + c.y, s.z + c.z);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Application
    {
        /// <summary>Set by the start, as the player settings would.</summary>
        public static string identifier { get; set; } = "";
        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Player.Print("url " + url);
        public static void Quit() { Player.Print("quit"); Player.quit = true; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    public static class Input
    {
        public static Vector3 mousePosition => Player.mousePosition;
        public static bool GetKeyDown(KeyCode key) => Player.keysDown.Contains(key);
        /// <summary>
        /// Only the left button, 0, is ever down here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Player.mouseDown;
    }

    public static class Time
    {
        public static float deltaTime => Player.frameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Player.Print(message?.ToString());
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
