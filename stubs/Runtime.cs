// Stand-in for the Unity engine's runtime services: time, input, randomness, the log, saved player
// prefs, the application, and the art, sound and physics components, as blank named placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape, LeftArrow, RightArrow, C, D, K, L, N, P, S }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.ContainsKey(key);

        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
    }

    public static class Random
    {
        // The setting RANDOM_SEED makes the draws repeatable.
        static System.Random generator;

        public static int Range(int min, int max)
        {
            string seed = Environment.GetEnvironmentVariable("RANDOM_SEED");
            generator ??= seed == null ? new System.Random() : new System.Random(int.Parse(seed));
            return generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in a plain text file, one "key TAB value" a line; the setting PLAYERPREFS names it.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        static Dictionary<string, int> Values => values ??= File.Exists(Path)
            ? File.ReadAllLines(Path).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save() => File.WriteAllLines(Path, Values.Select(p => p.Key + "\t" + p.Value));
    }

    public static class Application
    {
        public static int loadedLevel;

        /// <summary>The scene is loaded at the end of the current frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
    }

    public class AnimationClip : Object { }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        internal override void Step(float deltaTime) => transform.position += velocity * deltaTime;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller { }
}
