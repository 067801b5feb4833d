/*
 * Serializable list of names paired with a version string, default 1.0.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

[Serializable] public class HokiList {
    public string[] nameList;
    public string hokiVersion = "1.0";
}
