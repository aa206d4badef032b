// Stand-in for the Unity engine (see README.md): input, saved settings, screen, sound, renderers, camera,
// colliders and the UI. No audio device or renderer: they hold their values for the player to print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        // Set by the player for one frame.
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;
        public static float scrollWheel;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scrollWheel : 0;
    }

    /// <summary>Values kept in a file, so a saved game outlives the player; with no file, in memory only.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static void Open(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(kv => kv[0], kv => kv[1])
                : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue) =>
            values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        static void Set(string key, string value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class Application
    {
        public static bool quitting;
        public static void Quit() => quitting = true;
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Component
    {
        /// <summary>What played since the player last read it.</summary>
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        float until = float.MinValue;
        public bool isPlaying => Time.time < until;

        public void Play()
        {
            until = Time.time + (clip == null ? 0 : clip.length);
            played.Add(go.name + (clip == null ? "" : "(" + clip.name + ")"));
        }
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    /// <summary>A box of the given size around the object's world position.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public static class RectTransformUtility
    {
        // Through the camera's orthographic view onto the plane of the canvas.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            float unitsPerPixel = cam.orthographicSize * 2 / Screen.height;
            Vector3 c = cam.transform.position;
            worldPoint = new Vector3(c.x + (screenPoint.x - Screen.width / 2f) * unitsPerPixel,
                c.y + (screenPoint.y - Screen.height / 2f) * unitsPerPixel, rect.position.z);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(0.2f, 0.2f, 0.2f, 1);
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
        /// <summary>The listeners that a press calls.</summary>
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        public static EventSystem current;
        /// <summary>Set by the player for the frame in which a UI button is pressed.</summary>
        public static bool pressOnUI;
        public EventSystem() => current = this;
        public bool IsPointerOverGameObject() => pressOnUI;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}
