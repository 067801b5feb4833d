/*
 * Looks for cheating tools: the package names of the HokiList resource, checked against the apps
 * installed on the device.
 */
using UnityEngine;

public static class DaltarioCheck
{
    public static bool CheckHoki()
    {
        HokiList list = JsonUtility.FromJson<HokiList>(Resources.Load<TextAsset>("HokiList").text);
        foreach (string app in list.nameList)
        {
            if (CheckAppInstalled.IsAppInstalled(app))
            {
                return true;
            }
        }
        return false;
    }
}
