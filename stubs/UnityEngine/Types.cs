// Stand-in for Unity's value types, settings and built-in components (not Unity itself): only the
// members the scripts use, with Unity's rules.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Vector3.ToString here prints each component in general number format, while Unity prints a
    /// fixed number of decimals.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, z, w);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static readonly Color white = new Color(1, 1, 1, 1);

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        // Halves round to the even neighbour, as in Unity.
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }

        /// <summary>
        /// Save does nothing in this stub, because values live only in the dictionary for the run;
        /// Unity writes the preferences to disk here.
        /// </summary>
        public static void Save()
        {
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        // The device's screen: set by the host.
        public static Resolution currentResolution { get; set; }
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        /// <summary>
        /// The new width, height and full-screen flag are readable at once in this stub, while
        /// Unity applies a resolution change only when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class SystemInfo
    {
        // This machine's memory in megabytes; the host may set another.
        public static int systemMemorySize { get; set; } = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    public static class QualitySettings
    {
        public static int antiAliasing;
    }

    public static class Input
    {
        public static bool simulateMouseWithTouches;
    }

    public class Camera : Component
    {
        public static Camera main
        {
            // Returns the first Camera found, whatever its tag, unlike Unity, which returns the
            // first enabled camera tagged MainCamera.
            get { return Object.FindObjectOfType<Camera>(); }
        }
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    // Art is not part of the scripts: a sprite is a named blank.
    public class Sprite : Object
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Text : Component
    {
        public string text = "";
    }
}
