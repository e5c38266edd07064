// Stand-in for the Unity engine (not Unity): MonoBehaviour, its messages and its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();
        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake", null);
            }
            if (enabled) Call("OnEnable", null);
        }

        internal void Disable()
        {
            if (enabled) Call("OnDisable", null);
            StopAllCoroutines();
        }

        /// <summary>
        /// Calls the script's method of that name, whatever its access, with the value when it takes
        /// one; a method that returns IEnumerator is started as a coroutine. False when there is none.
        /// </summary>
        internal bool Call(string method, object value, string routineName = null)
        {
            var key = (GetType(), method, value != null);
            if (!methods.TryGetValue(key, out var mi))
            {
                for (var t = GetType(); mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(m => m.Name == method && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length == (value != null ? 1 : 0) ? 0 : 1).FirstOrDefault();
                methods[key] = mi;
            }
            if (mi == null) return false;
            try
            {
                if (mi.Invoke(this, mi.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine) Run(routineName, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        /// <summary>
        /// Returns nothing here, unlike Unity, where StartCoroutine returns the Coroutine it
        /// started.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Run(null, routine);
        }

        public void StartCoroutine(string methodName, object value = null)
        {
            Call(methodName, value, methodName);
        }

        void Run(string name, IEnumerator routine)
        {
            var c = new Coroutine { name = name, routine = routine };
            routines.Add(c);
            c.Step(this);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in routines.Where(c => c.name == methodName).ToList())
            {
                c.done = true;
                routines.Remove(c);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var c in routines) c.done = true;
            routines.Clear();
        }
    }

    public class Coroutine
    {
        internal string name;
        internal IEnumerator routine;
        internal float until;
        internal int frame;
        internal bool done;

        /// <summary>Runs to the next yield: null resumes next frame, WaitForSeconds after that much scaled time.</summary>
        internal void Step(MonoBehaviour owner)
        {
            try
            {
                done |= !routine.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e);
            }
            if (done) owner.routines.Remove(this);
            frame = Host.frame;
            // Any yielded value but WaitForSeconds, a nested IEnumerator included, resumes on the
            // next frame here, unlike Unity, which runs a yielded IEnumerator to its end before
            // resuming.
            until = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal bool Ready => !done && frame < Host.frame && Time.time >= until - 0.0001f;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
