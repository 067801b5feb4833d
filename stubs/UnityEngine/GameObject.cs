/*
 * Stands in for the Unity engine's GameObject, Component and MonoBehaviour. Messages are found by
 * name whatever their visibility and called as Unity calls them: Awake then OnEnable when a script
 * becomes active in the hierarchy for the first time, OnEnable alone later, OnDisable when it stops
 * being active, and Start once before the next frame. Coroutines run at once to their first yield,
 * then each frame through Host, and stop when their object is deactivated or destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } internal set { active = value; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            if (c is Transform && components.Count > 0) components[0] = c;
            else components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// A RectTransform takes the place of the Transform, as in Unity.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Transform old = transform, parent = old.parent;
            Component c = Attach((Component)Activator.CreateInstance(type));
            if (c is Transform t)
            {
                old.SetParent(null, false);
                t.SetParent(parent, false);
                foreach (Transform child in old.children.ToList()) child.SetParent(t, false);
            }
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Enable();
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Changed(!was);
        }

        void Changed(bool on)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (!this) return;
                if (on) mb.Enable();
                else mb.Disable();
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf) child.gameObject.Changed(on);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Message("Awake");
                if (!this) return;
            }
            Message("OnEnable");
            if (!started && !Host.starts.Contains(this)) Host.starts.Add(this);
        }

        internal void Disable()
        {
            Message("OnDisable");
            coroutines.Clear();
        }

        internal void RunStart()
        {
            started = true;
            if (Message("Start") is IEnumerator routine) StartCoroutine(routine);
        }

        object Message(string message)
        {
            MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return m == null ? null : m.Invoke(this, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            coroutines.Add(c);
            if (!c.Step()) coroutines.Remove(c);
            return c;
        }
    }

    /// <summary>
    /// A running coroutine: what it last yielded decides when it goes on.
    /// </summary>
    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        object wait;
        float until;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        /// <summary>
        /// Runs to the next yield once what it waits for is over; false when it has ended.
        /// </summary>
        internal bool Step()
        {
            if (wait is AsyncOperation op && !op.isDone) return true;
            if (Time.time + 0.0001f < until) return true;
            if (!routine.MoveNext()) return false;
            wait = routine.Current;
            until = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
            return true;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
