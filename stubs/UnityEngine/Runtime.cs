// Stand-in for the Unity engine: prefs, console, application, screen, time, maths, sound and scenes, with only the members that src/ and the example call.
// The console is the stand-in's screen, browser and speaker.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Ints, floats and strings kept apart; in memory, or in a text file of lines such as "int levels_unlocked = 1".
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string file;

        public static void Load(string path)
        {
            file = path;
            prefs.Clear();
            if (path == null || !File.Exists(path))
            {
                return;
            }
            foreach (var line in File.ReadAllLines(path).Where(l => l.Contains(" = ")))
            {
                var sides = line.Split(" = ", 2);
                var type_and_key = sides[0].Trim().Split(' ');
                prefs[type_and_key[1]] = type_and_key[0] switch
                {
                    "int" => int.Parse(sides[1], CultureInfo.InvariantCulture),
                    "float" => float.Parse(sides[1], CultureInfo.InvariantCulture),
                    _ => sides[1],
                };
            }
        }

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key, int default_value = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : default_value;
        public static float GetFloat(string key, float default_value = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : default_value;
        public static string GetString(string key, string default_value = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : default_value;
        public static void SetInt(string key, int value) => set(key, value);
        public static void SetFloat(string key, float value) => set(key, value);
        public static void SetString(string key, string value) => set(key, value);

        /// <summary>
        /// Every set rewrites the whole file at once, while Unity keeps changes in memory until
        /// Save or quitting.
        /// </summary>
        static void set(string key, object value)
        {
            prefs[key] = value;
            if (file != null)
            {
                File.WriteAllLines(file, prefs.Select(p => $"{(p.Value is int ? "int" : p.Value is float ? "float" : "string")} {p.Key} = {Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            // Only sets Engine.quit, so the host's loops stop after the current frame; Unity
            // closes the player.
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public enum ScreenOrientation { LandscapeLeft = 3 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static ScreenOrientation orientation;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Color { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        float level = 1;

        public float volume
        {
            get => level;
            // Prints a line whenever the value changes, and no sound plays.
            set
            {
                if (value != level)
                {
                    Console.WriteLine($"{gameObject.name} volume {value.ToString(CultureInfo.InvariantCulture)}");
                }
                level = value;
            }
        }

        public void PlayOneShot(AudioClip clip, float volume_scale) =>
            Console.WriteLine($"play {clip.name} at volume {volume_scale.ToString(CultureInfo.InvariantCulture)}");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        /// <summary>
        /// Setting value neither clamps it nor fires onValueChanged, as Unity's Slider does.
        /// </summary>
        public float value;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.next_scene = name;

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene_index };
    }
}
