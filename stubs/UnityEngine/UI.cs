// Stand-in for the Unity engine (not Unity): the UI components and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;

        /// <summary>Host side: a click, which only an interactable button on an active object takes.</summary>
        public void Click()
        {
            if (interactable && gameObject.activeInHierarchy) onClick?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Host side: the builder of each scene, by name.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName)
        {
            Host.Load(scenes[sceneName]);
        }
    }
}
