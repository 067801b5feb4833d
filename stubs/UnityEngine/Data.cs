/*
 * Stands in for the Unity engine's small services: Time, Debug (prints), Application (the save
 * folder from PERSISTENT_DATA_PATH; OpenURL prints, no browser here), PlayerPrefs (one JSON file in
 * that folder, read and written at each call), Resources (text files shipped in Resources/ beside
 * the build), JsonUtility, SerializeField, and assets as plain holders.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BusGame");
            }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Open " + url);
        }
    }

    /// <summary>
    /// A JSON object kept in a file of the save folder, read and written whole at each call.
    /// </summary>
    internal static class SaveFile
    {
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        internal static JsonObject Read(string file)
        {
            string path = Path.Combine(Application.persistentDataPath, file);
            return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
        }

        internal static void Write(string file, JsonObject data)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, file), data.ToJsonString());
        }

        internal static void Set(string file, string key, JsonNode value)
        {
            JsonObject data = Read(file);
            data[key] = value;
            Write(file, data);
        }

        internal static void Delete(string file, string key)
        {
            JsonObject data = Read(file);
            if (data.Remove(key)) Write(file, data);
        }
    }

    public static class PlayerPrefs
    {
        const string file = "playerprefs.json";

        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonNode v = SaveFile.Read(file)[key];
            return v == null ? defaultValue : v.GetValue<int>();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            JsonNode v = SaveFile.Read(file)[key];
            return v == null ? defaultValue : v.GetValue<string>();
        }

        public static void SetInt(string key, int value)
        {
            SaveFile.Set(file, key, value);
        }

        public static void SetString(string key, string value)
        {
            SaveFile.Set(file, key, value);
        }

        public static bool HasKey(string key)
        {
            return SaveFile.Read(file).ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            SaveFile.Delete(file, key);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// Reads the file of that name, whatever its extension, from Resources/ beside the build.
        /// </summary>
        public static T Load<T>(string path) where T : TextAsset, new()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.GetFiles(dir, path + ".*").FirstOrDefault();
            return file == null ? null : new T { name = path, text = File.ReadAllText(file) };
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, SaveFile.options);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }
}
