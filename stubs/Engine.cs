// Stand-in for Unity's runtime (UnityEngine.dll), not Unity itself: time, screen, input, the
// application, saved preferences, resources, sound, particles and the physics components. Nothing
// is simulated or heard: a body moves as fast as a host or the code says, a wheel touches the
// ground a host gives it, and a clip played is only written down in Host.Played.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480 unless a host sets it, unlike Unity, which reports the display's
        /// size.
        /// </summary>
        public static int width = 800, height = 480;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape, Home, Menu }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 acceleration;
        public static int touchCount { get { return Host.touches.Count; } }
        public static Touch GetTouch(int index) { return Host.touches[index]; }
        public static bool GetKey(KeyCode key) { return Host.HeldKeys.Contains(key); }
    }

    public enum SystemLanguage { English, Spanish }

    public static class Application
    {
        public static string loadedLevelName = "";
        /// <summary>
        /// English unless a host sets it, unlike Unity, which reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) { Host.LoadLevel(name); }
        /// <summary>
        /// Quit only raises a flag and the scripts go on running, unlike Unity, which closes the
        /// built player.
        /// </summary>
        public static void Quit() { Host.QuitCalled = true; }
        public static void OpenURL(string url) { Host.OpenedURLs.Add(url); }
    }

    // Kept in memory only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        public static Object Load(string path, System.Type systemTypeInstance)
        {
            Object found;
            return Host.resources.TryGetValue(path, out found) && systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        public AudioRolloffMode rolloffMode;

        public void Play() { Host.Played.Add(clip == null ? "(no clip)" : clip.name); }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        /// <summary>
        /// The volume scale is ignored here, whereas Unity multiplies the source's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { Host.Played.Add(clip == null ? "(no clip)" : clip.name); }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float startSpeed;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
    }

    public class Collider : Component
    {
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
    }

    public struct WheelHit
    {
        public Collider collider;
        public float sidewaysSlip;
    }

    // Keeps what the code sets on it; its ground, slip and rpm are what a host gives it.
    public class WheelCollider : Collider
    {
        public WheelFrictionCurve forwardFriction, sidewaysFriction;
        public float motorTorque, brakeTorque, steerAngle, rpm;
        public Collider ground;
        public float sidewaysSlip;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit { collider = ground, sidewaysSlip = ground == null ? 0f : sidewaysSlip };
            return ground != null;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored, unlike Unity, which makes a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color GetColor(string propertyName) { return colors[propertyName]; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public enum FogMode { Linear, Exponential, ExponentialSquared }

    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode;
        public static Color fogColor, ambientLight;
        public static float fogDensity, fogStartDistance, fogEndDistance;
        public static Material skybox;
    }
}
