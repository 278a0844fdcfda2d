// Plain stand-in for the Unity engine: Debug, PlayerPrefs, Screen, Camera, Light, renderers, materials, animation, terrain, audio, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception)
        {
            Host.Errors.Add(exception);
            Console.WriteLine("Exception: " + exception);
        }
        // Nothing is drawn.
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
    }

    /// <summary>Preferences kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public class Camera : Behaviour
    {
        const float FieldOfView = 60f;

        /// <summary>The first enabled camera, on an active object, tagged "MainCamera".</summary>
        public static Camera main => Array.Find(FindObjectsOfType<Camera>(), c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>Ray from the camera's position through a viewport point ((0.5, 0.5) is straight along forward).</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((position.x * 2 - 1) * tan * Screen.width / Screen.height, (position.y * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Light : Behaviour { }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        Material() { }
        public Material(Shader shader) => name = shader.name;
        public Material(Material source) => name = source.name;
        // Nothing is drawn.
        public void SetTextureScale(string propertyName, Vector2 scale) { }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    /// <summary>Nothing is drawn: the line's points, width and colours are not kept.</summary>
    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position) { }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }

    /// <summary>Remembers which triggers are set; nothing is animated.</summary>
    public class Animator : Behaviour
    {
        readonly HashSet<string> _triggers = new HashSet<string>();
        public void SetTrigger(string name) => _triggers.Add(name);
        public void ResetTrigger(string name) => _triggers.Remove(name);
        /// <summary>Reads a trigger: true while it is set.</summary>
        public bool GetBool(string name) => _triggers.Contains(name);
    }

    /// <summary>Legacy animation: remembers the clip asked for last; nothing is animated.</summary>
    public class Animation : Behaviour
    {
        string _playing;
        public bool IsPlaying(string name) => _playing == name;
        public void Play(string animation) => _playing = animation;
    }

    /// <summary>A flat terrain at its transform's height.</summary>
    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain => Array.Find(FindObjectsOfType<Terrain>(), t => t.enabled);
        /// <summary>As Unity's, the height relative to the terrain's own position: 0 everywhere on a flat terrain.</summary>
        public float SampleHeight(Vector3 worldPosition) => 0f;
    }

    /// <summary>A blank clip: it has no length.</summary>
    public class AudioClip : Object { }

    /// <summary>Keeps the play state of its clip (no sound is made): without a clip nothing plays; a blank clip is over at once unless it loops, then it plays until stopped.</summary>
    public class AudioSource : Behaviour
    {
        float _startTime = float.NaN;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying => !float.IsNaN(_startTime) && Time.time >= _startTime && clip != null && loop;
        public void Play() => _startTime = Time.time;
        public void PlayDelayed(float delay) => _startTime = Time.time + delay;
        public void Stop() => _startTime = float.NaN;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }
}

// The game imports these namespaces and uses nothing from them; one type each makes them exist.
namespace UnityEngine.AI
{
    /// <summary>Navigation is not rebuilt.</summary>
    public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
