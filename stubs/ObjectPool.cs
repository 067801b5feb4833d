/*
 * Stands in for the object-pool plug-in's Spawn extension: a new instance of the prefab.
 */
using UnityEngine;

public static class ObjectPool
{
    public static T Spawn<T>(this T prefab) where T : Component
    {
        return Object.Instantiate(prefab);
    }
}
