/*
 * The stand-in's own frame loop, in place of the Unity player that hosts the scripts (not a Unity
 * call). Each frame runs the pending Starts, advances Time.time by a fixed step, then steps the
 * scene loads and the coroutines that were running when the frame began. Scenes are the host's
 * data: the program registers a builder per scene name, and when a load completes the builder
 * fills an inactive root that is then activated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float frameTime = 0.02f;
        public static readonly Dictionary<string, Action<GameObject>> scenes = new Dictionary<string, Action<GameObject>>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        internal static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
        internal static readonly List<KeyValuePair<string, AsyncOperation>> loading = new List<KeyValuePair<string, AsyncOperation>>();

        public static void Frame()
        {
            var running = objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>())
                .SelectMany(mb => mb.coroutines.Select(c => new KeyValuePair<MonoBehaviour, Coroutine>(mb, c))).ToList();
            foreach (MonoBehaviour mb in starts.ToList())
            {
                starts.Remove(mb);
                if (mb && mb.gameObject.activeInHierarchy) mb.RunStart();
            }
            Time.time += frameTime;
            foreach (var load in loading.ToList())
            {
                load.Value.progress = Math.Min(1f, load.Value.progress + 0.25f);
                if (load.Value.progress < 1f) continue;
                loading.Remove(load);
                Build(load.Key);
                load.Value.isDone = true;
            }
            foreach (var c in running)
            {
                if (c.Key.coroutines.Contains(c.Value) && !c.Value.Step()) c.Key.coroutines.Remove(c.Value);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += frameTime) Frame();
        }

        static void Build(string name)
        {
            var root = new GameObject(name);
            root.SetActive(false);
            loaded[name] = root;
            if (scenes.TryGetValue(name, out Action<GameObject> build)) build(root);
            root.SetActive(true);
        }

        /// <summary>
        /// Destroys every object and forgets the loaded scenes, for a fresh start of the program.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Object.DestroyImmediate(go);
            loaded.Clear();
            loading.Clear();
            starts.Clear();
            Time.time = 0;
        }
    }
}
