/*
 * Stands in for Easy Save 2, the save plug-in: values by key in one JSON file in
 * Application.persistentDataPath, read and written at each call. Fields are saved, so Vector3 and
 * Quaternion round-trip.
 */
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    const string file = "es2.json";

    public static void Save<T>(T value, string key)
    {
        SaveFile.Set(file, key, JsonSerializer.SerializeToNode(value, SaveFile.options));
    }

    public static T Load<T>(string key)
    {
        return SaveFile.Read(file)[key].Deserialize<T>(SaveFile.options);
    }

    public static bool Exists(string key)
    {
        return SaveFile.Read(file).ContainsKey(key);
    }

    public static void Delete(string key)
    {
        SaveFile.Delete(file, key);
    }
}
