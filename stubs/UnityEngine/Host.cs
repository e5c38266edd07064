// Stand-in for the Unity engine (not Unity): the host side that steps frames, and the engine's
// static services (Time, Input, Screen, Random, Debug, PlayerPrefs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>The host's part: builds and clears scenes, steps frames.</summary>
    public static class Host
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static HashSet<GameObject> doomed = new HashSet<GameObject>();
        internal static bool loading;
        internal static int frame;

        /// <summary>An object kept out of the scene: no callbacks, no physics, never hit.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, null, false);
        }

        /// <summary>The live components of the scene, in hierarchy order.</summary>
        public static List<T> All<T>()
        {
            return roots.ToList().SelectMany(r => r.Tree()).Where(g => g.live).SelectMany(g => g.components.OfType<T>()).ToList();
        }

        public static void Clear()
        {
            foreach (var r in roots) r.scene = false;
            roots.Clear();
            doomed.Clear();
        }

        /// <summary>Clears the scene, builds a new one, then wakes all its objects, as a scene load does.</summary>
        public static void Load(Action build)
        {
            Clear();
            loading = true;
            build();
            GameObject.Apply(roots.SelectMany(r => r.Tree()).ToList(), () => loading = false);
        }

        public static void Step(float seconds = 0.02f)
        {
            frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.Next();
            Physics2D.Step();
            var scripts = All<MonoBehaviour>();
            foreach (var m in scripts.Where(m => !m.started && m.enabled && m.gameObject.live))
            {
                m.started = true;
                m.Call("Start", null);
            }
            foreach (var m in scripts.Where(m => m.started && m.enabled && m.gameObject.live)) m.Call("Update", null);
            foreach (var m in All<MonoBehaviour>())
                foreach (var c in m.routines.ToList().Where(c => c.Ready && m.gameObject.live)) c.Step(m);
            foreach (var a in All<Animator>()) a.Step();
            Camera.CheckVisibility();
            foreach (var g in doomed.ToList()) g.Kill();
            doomed.Clear();
        }

        public static void Run(float seconds, float step = 0.02f)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Step(step);
        }
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time, timeScale = 1;
    }

    public enum KeyCode { LeftArrow, RightArrow, D, Space }

    public static class Input
    {
        static List<object> pending = new List<object>(), now = new List<object>();
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) => now.Contains(button);

        public static bool GetKeyDown(KeyCode key) => now.Contains(key);

        /// <summary>Host side: a tap at these screen pixels in the next frame.</summary>
        public static void Tap(float x, float y)
        {
            pending.Add(0);
            mousePosition = new Vector3(x, y);
        }

        /// <summary>Host side: a key pressed in the next frame.</summary>
        public static void Key(KeyCode key)
        {
            pending.Add(key);
        }

        internal static void Next()
        {
            now = pending;
            pending = new List<object>();
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float value => (float)random.NextDouble();

        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("ERROR " + message);

        /// <summary>Draws nothing: there is no scene view.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }
    }

    /// <summary>Kept as key=value lines in a file of the working folder.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Prefs[key] = value;

        public static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll() => prefs = new Dictionary<string, int>();
    }
}
