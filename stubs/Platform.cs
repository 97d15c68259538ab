// Stand-in for Unity's host services: Application (scenes, quit, URLs, persistent folder), Screen,
// SystemInfo, Input (keys, gyroscope), Event, PlayerPrefs (a file under the persistent folder),
// Resources (files under the output's Resources/), Debug and GUILayout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public enum KeyCode { Backspace = 8, Escape = 27, Home = 278, Menu = 319 }

    public enum EventType { MouseDown, MouseUp, Repaint, Layout }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static bool isPlaying => true;

        /// <summary>The folder named by the setting PERSISTENT_DATA_PATH, else PersistentData under the working folder.</summary>
        public static string persistentDataPath =>
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.GetFullPath("PersistentData")).FullName;

        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Engine.loads.Add(op);
            return op;
        }

        public static void Quit()
        {
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            // This only prints the address to the console, whereas Unity hands the URL to the
            // system to open.
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 here, whereas Unity reports the actual screen or
        /// window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        internal static ScreenOrientation _orientation;

        public static ScreenOrientation orientation
        {
            get => _orientation;
            set
            {
                if (value != _orientation) Debug.Log("Screen orientation " + value);
                _orientation = value;
            }
        }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is true unless something sets it, whereas Unity reports whether the device has a
        /// gyroscope.
        /// </summary>
        public static bool supportsGyroscope { get; set; } = true;
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        /// <summary>At first the phone is held level in landscape, facing the way the scene faces.</summary>
        public Quaternion attitude { get; set; } = Quaternion.Euler(0, 270, 270);
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Gyroscope gyro { get; internal set; } = new Gyroscope();
        /// <summary>
        /// The count is always 0, so no touches ever arrive in this stub, unlike Unity, which
        /// counts the current touches.
        /// </summary>
        public static int touchCount => 0;

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public class Event
    {
        public static Event current { get; internal set; } = new Event();
        public EventType type { get; set; } = EventType.Repaint;
        public int clickCount { get; set; }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception e)
        {
            // Only the type and message are printed, without the stack trace that Unity's console
            // keeps.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>Kept in PlayerPrefs.json in the persistent folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string file;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != file)
                {
                    file = path;
                    prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        static void Set(string key, string value)
        {
            if (value == null) Prefs.Remove(key);
            else Prefs[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => int.TryParse(GetString(key), out int v) ? v : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void DeleteKey(string key) => Set(key, null);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        /// <summary>The file under Resources/ with any extension: text, picture or sound; null when absent.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                case ".jpeg":
                    var texture = new Texture2D(2, 2) { name = name };
                    texture.LoadImage(File.ReadAllBytes(file));
                    return texture;
                case ".wav":
                case ".ogg":
                case ".mp3":
                    // The clip carries only its name and no sound data, whereas Unity decodes the
                    // file into a playable clip.
                    return new AudioClip { name = name };
                default:
                    return new TextAsset { name = name, text = File.ReadAllText(file) };
            }
        }
    }
}
