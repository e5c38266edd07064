// Stand-in for the Unity engine (not Unity): objects, components and the transform hierarchy,
// with the lifecycle calls (Awake, OnEnable, OnDisable) that the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        /// <summary>
        /// A live copy of the object and its children: public fields are copied, and a reference into
        /// the original's own hierarchy points at the copy's counterpart.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var copy = original.Copy(null, map);
            copy.name = original.name + "(Clone)";
            // Only public fields that aren't readonly are copied, onto components made by their
            // parameterless constructors; Unity also copies private fields marked SerializeField.
            foreach (var pair in map.Where(p => p.Key is Component))
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsInitOnly))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            GameObject.Apply(copy.Tree(), () => { copy.scene = true; Host.roots.Add(copy); });
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var counterpart)) return counterpart;
            // A list or other non-array value is shared with the original, unlike Unity, which
            // gives the clone its own copy of a serialized list.
            if (!(value is Object[] array)) return value;
            var copy = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
            return copy;
        }

        /// <summary>Destroys a GameObject at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Destroying a component rather than a GameObject does nothing in this stub, unlike
            // Unity, which removes the component.
            if (obj is GameObject g) Host.doomed.Add(g);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal List<Component> components = new List<Component>();
        internal bool scene;

        /// <summary>A scene object, or a child of the given parent.</summary>
        public GameObject(string name = "GameObject", Transform parent = null) : this(name, parent, true) { }

        internal GameObject(string name, Transform parent, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this, parent = parent };
            components.Add(transform);
            if (parent != null) parent.children.Add(transform);
            else if (scene = inScene) Host.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        /// <summary>Host side: in the scene and active, so it gets callbacks and physics.</summary>
        public bool live => !Host.loading && Root.scene && activeInHierarchy;

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Tree()));
        }

        /// <summary>Sends OnEnable/OnDisable (and the first Awake) to what the change wakes or puts to sleep.</summary>
        internal static void Apply(IEnumerable<GameObject> objects, Action change)
        {
            var before = objects.Select(g => (g, g.live)).ToList();
            change();
            foreach (var (g, was) in before)
                if (g.live != was)
                    foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                        if (was) m.Disable(); else m.Enable();
        }

        public void SetActive(bool value)
        {
            Apply(Tree(), () => activeSelf = value);
        }

        internal void Kill()
        {
            Apply(Tree(), () =>
            {
                if (transform.parent != null) transform.parent.children.Remove(transform); else Host.roots.Remove(this);
                transform.parent = null;
                scene = false;
            });
        }

        internal GameObject Copy(Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(name, parent, false) { tag = tag, activeSelf = activeSelf };
            map[this] = g;
            map[transform] = g.transform;
            foreach (var c in components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var t in transform.children) t.gameObject.Copy(g.transform, map);
            return g;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (live && c is MonoBehaviour m) m.Enable();
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // Searches inactive objects too, unlike Unity, whose GetComponentInChildren without
            // includeInactive skips components on inactive GameObjects.
            return Tree().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>Calls the method on every MonoBehaviour of the object; logs an error when none has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!Send(methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal bool Send(string methodName, object value)
        {
            bool found = false;
            foreach (var m in components.OfType<MonoBehaviour>().ToList()) found |= m.Call(methodName, value);
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>World position and rotation follow the parent; scale stays local.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>Moves along the object's own facing.</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }
}
