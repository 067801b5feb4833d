/*
 * Stands in for the Unity engine's scene loading: a load takes a few frames of Host with its
 * progress rising, then builds the content that the host registered for that name, if any; an
 * unload destroys that content at once. Each load and unload is printed.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public bool isLoaded;
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Debug.Log("Loading scene " + sceneName + " (" + mode + ")");
            if (mode == LoadSceneMode.Single)
            {
                foreach (string name in new List<string>(Host.loaded.Keys)) UnloadSceneAsync(name);
            }
            var op = new AsyncOperation();
            Host.loading.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Debug.Log("Unloading scene " + sceneName);
            if (Host.loaded.TryGetValue(sceneName, out GameObject root))
            {
                Host.loaded.Remove(sceneName);
                Object.DestroyImmediate(root);
            }
            return new AsyncOperation { progress = 1f, isDone = true };
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene { isLoaded = Host.loaded.ContainsKey(name) };
        }
    }
}
