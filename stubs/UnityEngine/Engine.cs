// Stands in for the Unity engine: the player loop and scene registry that the start drives, and
// the small services that src/ calls (time, input, random, camera, renderers, prefs, UI text,
// scene loading).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Scenes by name, each built in code as the editor would have laid it out.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Live scene objects, in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static string pendingScene;

        public static void Load(string name)
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            scenes[name]();
        }

        /// <summary>
        /// One frame: a scene load asked for in the last one, Start for objects made before this
        /// frame, Update, physics, then destroys.
        /// </summary>
        public static void Step()
        {
            if (pendingScene != null)
            {
                Load(pendingScene);
                pendingScene = null;
            }
            List<GameObject> live = new List<GameObject>(objects);
            foreach (GameObject o in live)
            {
                if (o.started) continue;
                o.started = true;
                o.Send("Start");
            }
            foreach (GameObject o in live) o.Send("Update");
            foreach (GameObject o in live) o.GetComponent<Rigidbody>()?.Step(live);
            foreach (GameObject o in doomed)
            {
                o.destroyed = true;
                objects.Remove(o);
            }
            doomed.Clear();
            Time.time += Time.deltaTime;
            Input.EndFrame();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Game time, which stands still while the time scale is 0.</summary>
        public static float time;
        public static float deltaTime => timeScale / 60f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

        /// <summary>The keys held from now on: left, right, Jump, Duck, Escape.</summary>
        public static void Hold(IEnumerable<string> keys)
        {
            held = new HashSet<string>(keys);
        }

        internal static void EndFrame()
        {
            before = new HashSet<string>(held);
        }

        public static float GetAxis(string axisName) => axisName != "Horizontal" ? 0 : (held.Contains("right") ? 1 : 0) - (held.Contains("left") ? 1 : 0);
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !before.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !held.Contains(buttonName) && before.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) => generator.Next(min, max);
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;
        public float aspect;

        public static Camera main => Engine.objects.Find(o => o.tag == "MainCamera")?.GetComponent<Camera>();
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material { get; } = new Material();
    }

    public class SpriteRenderer : Renderer { }

    /// <summary>Kept as key=value lines in a file; where it lies can be set.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect when the frame ends.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
