// Stand-in for the game engine's services and plain components (UnityEngine): time, screen, log,
// input set by the headless player, PlayerPrefs kept in a text file, Resources read from the files
// beside the program, scenes and URLs, the camera's projection, and sound, animation, particles,
// lights and renderers that only keep their state (no sound, no renderer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 in this stub, while Unity reports the real window or
        /// display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode
    {
        B, Escape, F, V
    }

    public enum TouchPhase { Moved = 1, Ended = 3 }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseDown;
        internal static Touch[] touchList = new Touch[0];

        internal static void Reset() { held.Clear(); pressed.Clear(); axes.Clear(); mouseDown = false; touchList = new Touch[0]; mousePosition = Vector3.zero; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        /// <summary>
        /// Only button 0 can read as down in this stub, while Unity reports the state of any mouse
        /// button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseDown;
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touchList.Length;
        public static Touch[] touches => touchList;
        /// <summary>
        /// Always straight down here, unlike Unity, which returns the device's accelerometer
        /// reading.
        /// </summary>
        public static Vector3 acceleration => new Vector3(0, -1, 0);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != "" ? p : "PlayerPrefs.txt";

        internal static void Reset() => values = null;

        // One line a key: name, tab, value.
        static Dictionary<string, string> Values
        {
            get
            {
                if (values is null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                            if (line.Split('\t', 2) is { Length: 2 } kv) values[kv[0]] = kv[1];
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value));
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(file);
            bool exists = Directory.Exists(dir) && Directory.EnumerateFiles(dir, Path.GetFileName(file) + ".*").Any();
            // Any file with this name and any extension gives a 1 by 1 Texture2D, whatever the
            // file holds, while Unity loads the asset with its own type and contents.
            return exists ? new Texture2D(1, 1) { name = path } : null;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(int index) => Engine.pendingLoad = index;
        public static void LoadLevel(string name) => Engine.pendingLoad = Engine.SceneIndex(name);
        public static void Quit() { Engine.quit = true; PlayerPrefs.Save(); }
        /// <summary>
        /// Prints the URL rather than opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
    }

    public sealed class Camera : Behaviour
    {
        internal float fieldOfView = 60;

        // Pixels from the view axis to the edge of the view, per unit of depth.
        float Focal => Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width * 0.5f + l.x / l.z * Focal, Screen.height * 0.5f + l.y / l.z * Focal, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var l = new Vector3((position.x - Screen.width * 0.5f) / Focal * position.z, (position.y - Screen.height * 0.5f) / Focal * position.z, position.z);
            return transform.position + transform.rotation * l;
        }
    }

    public sealed class AudioClip : Object { }

    public static class AudioListener
    {
        public static bool pause;
    }

    public sealed class AudioSource : Behaviour
    {
        public bool mute;
        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public sealed class Animation : Behaviour
    {
        string playing;
        public void Play(string animation) => playing = animation;
        public void CrossFade(string animation) => playing = animation;
        /// <summary>
        /// Stop does nothing here, so IsPlaying stays true, while Unity's Stop ends the animation.
        /// </summary>
        public void Stop(string animation) { }
        public bool IsPlaying(string animation) => playing == animation;
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
        public static int StringToHash(string name) => name.Aggregate(17, (h, c) => unchecked(h * 31 + c));
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit;
    }

    public sealed class ParticleSystem : Component
    {
        public float emissionRate = 10;
    }

    public sealed class Light : Behaviour
    {
        public float intensity = 1;
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Returns a new shader for any name, while Unity returns null when no shader has that
        /// name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public sealed class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color color) => colors[name] = color;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] own;
        public Material[] materials => own ??= new[] { new Material() };
        public Material material => materials[0];

        internal override Component Copy()
        {
            var r = (Renderer)base.Copy();
            r.own = null;
            return r;
        }
    }

    public sealed class GUIText : Behaviour { }

    public sealed class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public enum DepthTextureMode { None }
    public enum RenderingPath { UsePlayerSettings }
}
