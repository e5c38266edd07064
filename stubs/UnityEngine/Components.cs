// Stand-in for the Unity engine (not Unity): animator, renderers, camera and sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    /// <summary>
    /// Plays named states; the host gives each state its events (time, function, argument) as a clip
    /// asset would, and they are sent to the animator's object as its clock passes them.
    /// </summary>
    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        public string state = "Idle";
        public Dictionary<string, List<(float time, string function, object value)>> events = new Dictionary<string, List<(float, string, object)>>();
        float clock;
        int plays;

        public void Play(string stateName)
        {
            state = stateName;
            clock = 0;
            plays++;
        }

        /// <summary>Host side: an event of a state's clip.</summary>
        public void AddEvent(string stateName, float time, string function, object value = null)
        {
            if (!events.ContainsKey(stateName)) events[stateName] = new List<(float, string, object)>();
            events[stateName].Add((time, function, value));
        }

        internal void Step()
        {
            float from = clock;
            int play = plays;
            clock += updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (!enabled || !events.TryGetValue(state, out var clip)) return;
            foreach (var e in clip)
                if (plays == play && from <= e.time && e.time < clock) gameObject.SendMessage(e.function, e.value);
        }
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        internal bool seen;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>The speaker prints and records the name of each clip played.</summary>
    public class AudioSource : Behaviour
    {
        public static List<string> played = new List<string>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip.name);
            Console.WriteLine("sound " + clip.name);
        }
    }

    /// <summary>An orthographic camera; the main one is tagged MainCamera.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Host.All<Camera>().Find(c => c.tag == "MainCamera");

        /// <summary>Sends OnBecameInvisible to each renderer's object that leaves the main camera's view.</summary>
        internal static void CheckVisibility()
        {
            var cam = main;
            if (cam == null) return;
            foreach (var r in Host.All<Renderer>())
            {
                var p = r.transform.position - cam.transform.position;
                bool seen = Math.Abs(p.y) <= cam.orthographicSize && Math.Abs(p.x) <= cam.orthographicSize * Screen.width / Screen.height;
                if (r.seen && !seen) r.gameObject.Send("OnBecameInvisible", null);
                r.seen = seen;
            }
        }
    }
}
