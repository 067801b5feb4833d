/*
 * Holds the traffic cars and returns them to the pool, each deactivated, when the bus is moved.
 */
using UnityEngine;

public class AIManager : MonoBehaviour
{
    public static AIManager _Instance;

    public GameObject[] trafficCars;

    void Awake()
    {
        _Instance = this;
    }

    public void Recycle()
    {
        foreach (GameObject car in trafficCars)
        {
            car.SetActive(false);
        }
    }
}
