/*
 * Stands in for the car-controller plug-in's settings and camera. The car camera renders and isn't
 * rebuilt: the stand-in keeps the camera index and prints each change.
 */
using UnityEngine;

public class RCC_Settings
{
    static RCC_Settings instance;

    public static RCC_Settings Instance { get { return instance ?? (instance = new RCC_Settings()); } }

    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public static class RCC_Camera
{
    public static int cameraMode;

    public static void ChangeCam(int mode)
    {
        cameraMode = mode;
        Debug.Log("Camera " + mode);
    }

    public static void ResetCamera()
    {
        Debug.Log("Camera reset");
    }
}
