/*
 * Sits on the bus: holds the driver and the police ticket scene, the bus's camera index, and the
 * bus itself as Vehicle, and puts the bus back at the last session's saved pose.
 */
using UnityEngine;

public class BusElementAssistant : MonoBehaviour
{
    public static BusElementAssistant _Instance;
    public static GameObject Vehicle;

    public GameObject supirGO;
    public GameObject sceneTilangGO;
    public int camID;

    void Awake()
    {
        _Instance = this;
        Vehicle = gameObject;
    }

    public static void ContinueLastSession()
    {
        Vehicle.transform.position = EasySaveManager.LastPosition;
        Vehicle.transform.rotation = EasySaveManager.LastRotation;
    }
}
