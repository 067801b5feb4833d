/*
 * The scenes of the game, built as Unity builds them from the scene files: Splash (the loading
 * screen for Home), Home (the lobby and the bus shop), Essential (the gameplay managers, the bus
 * and the traffic); any other name, a city, loads empty. Scripts' fields are filled by one generic
 * filler, with blank placeholder art, before their Awake.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using VeltaRo;

public static class Scenes
{
    /// <summary>
    /// The number of items in every array that the filler fills, and of horns, musical horns and
    /// strobes.
    /// </summary>
    public const int items = 4;

    /// <summary>
    /// Starts the program afresh: loads Splash and runs frames until Home has loaded and started.
    /// </summary>
    public static void Start()
    {
        Host.Reset();
        Host.scenes["Splash"] = Splash;
        Host.scenes["Home"] = Home;
        Host.scenes["Essential"] = Essential;
        SceneManager.LoadSceneAsync("Splash");
        while (!SceneManager.GetSceneByName("Home").isLoaded)
        {
            Host.Frame();
        }
        Host.Frame();
    }

    static void Splash(GameObject root)
    {
        Add<LoadingManager>(root).sceneName = "Home";
    }

    static void Home(GameObject root)
    {
        LobbyManager lobby = Add<LobbyManager>(root);
        foreach (GameObject screen in new[] { lobby.teloletPromotion, lobby.lastSessionScreen, lobby.warning1Screen })
        {
            screen.SetActive(false);
        }
        foreach (GameObject[] screens in new[] { lobby.bottomMenusScreen, lobby.rightMenusScreen, lobby.accList })
        {
            foreach (GameObject screen in screens) screen.SetActive(false);
        }

        LobbyBusManager shop = Add<LobbyBusManager>(root);
        shop.klaksonsCount = shop.teloletsCount = shop.stroboCount = items;
        shop.klaksonBuyGO.SetActive(false);
        shop.teloletBuyGO.SetActive(false);
        shop.teloletSetGO.SetActive(false);

        Add<LocalizationManager>(root);
        Add<TextMeshProUGUI>(root, "LocalizedText").gameObject.AddComponent<LocalizedText>().localizedText = new[] { "Drive", "Mengemudi" };
        Add<GooglePlayGameServices>(root);
        Add<AdMobController>(root);

        LoadingManager loading = Add<LoadingManager>(root, "Loading");
        loading.sceneName = "Essential";
        loading.gameObject.SetActive(false);
    }

    static void Essential(GameObject root)
    {
        Add<GameManager>(root);
        Add<MapManager>(root).loadMap = true;
        Add<BusElementAssistant>(root, "Bus").sceneTilangGO.SetActive(false);
        Add<AIManager>(root);
    }

    static T Add<T>(GameObject root, string name = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.transform.SetParent(root.transform);
        T c = go.AddComponent<T>();
        Fill(c);
        return c;
    }

    /// <summary>
    /// Fills a script's public and [SerializeField] fields: each object field gets a blank object
    /// of its type, lists start empty and arrays get a few items. Engine components keep theirs.
    /// </summary>
    static void Fill(Component c)
    {
        string space = c.GetType().Namespace ?? "";
        if (space.StartsWith("UnityEngine") || space == "TMPro") return;
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            Type t = f.FieldType;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), items);
                for (int i = 0; i < items; i++) a.SetValue(Blank(t.GetElementType(), f.Name + i, c), i);
                f.SetValue(c, a);
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t)) f.SetValue(c, Blank(t, f.Name, c));
        }
    }

    static object Blank(Type t, string name, Component owner)
    {
        if (!typeof(UnityEngine.Object).IsAssignableFrom(t)) return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(t);
            asset.name = name;
            return asset;
        }
        var go = new GameObject(name);
        go.transform.SetParent(owner.transform);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        Component c = go.AddComponent(t);
        Fill(c);
        return c;
    }
}
