/*
 * Loads city scenes additively and moves the bus back to its saved pose. A static list of loaded
 * names keeps each city from loading twice. OnEnable loads the start city saved by the lobby; once
 * that scene is loaded, a saved last position triggers the resume. The static methods use the
 * instance stored in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapManager : MonoBehaviour
{
    private static MapManager _Instance;
    public static string StartMap { get { return _Instance.startMap; } }

    public bool loadMap;
    private bool start;
    public string startMap;
    [SerializeField] private string lastMap;
    [SerializeField] private string targetMap = "BDG";

    AsyncOperation asyncOP;
    int derekCount = 1;
    public static List<string> loadedMap = new List<string>();

    private void Awake()
    {
        _Instance = this;
    }

    private void OnEnable()
    {
        if (loadMap)
        {
            startMap = PlayerPrefs.GetString("StartCity", "Jakarta");

            AddScene(startMap, true);
        }
    }

    /// <summary>
    /// Clearing the static list lets the same cities load again after the next enable.
    /// </summary>
    private void OnDisable()
    {
        loadedMap.Clear();
    }
    

    /// <summary>
    /// A duplicate name still sets the start flag but loads nothing. For a new name, lastMap takes
    /// the old target, or startMap if the target is empty, before targetMap changes.
    /// </summary>
    public static void AddScene(string name = "BDG", bool isStart = false)
    {
        _Instance.start = isStart;

        if (!loadedMap.Contains(name))
        {
            loadedMap.Add(name);

            _Instance.lastMap = _Instance.targetMap != string.Empty ? _Instance.targetMap : _Instance.startMap;
            _Instance.targetMap = name;
            _Instance.StartCoroutine("LoadScene");
        }
    }

    public static void RemoveScene(string name = "BDG")
    {
        SceneManager.UnloadSceneAsync(name);
        if (loadedMap.Contains(name))
        {
            loadedMap.Remove(name);
        }
    }

    IEnumerator LoadScene()
    {
        asyncOP = SceneManager.LoadSceneAsync(targetMap, LoadSceneMode.Additive);
        yield return asyncOP;

        // The resume runs only for the start load, and only at the end of a frame after loading
        // finishes.
        if (start && ES2.Exists("lastposition"))
        {
            yield return new WaitForEndOfFrame();
            BusElementAssistant.ContinueLastSession();
        }
    }

    public void MoveBusPosition()
    {
        // derekCount starts at 1, so the first reset is free and every later reset shows an
        // interstitial.
        if (derekCount > 0)
            derekCount--;
        else
            VeltaRo.AdMobController._instance.ShowInterstitial();

        BusElementAssistant.Vehicle.transform.position = EasySaveManager.LastPosition;
        BusElementAssistant.Vehicle.transform.rotation = EasySaveManager.LastRotation;

        RCC_Camera.ResetCamera();
        AIManager._Instance.Recycle();
    }
}
