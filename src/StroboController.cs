/*
 * Shows one strobe light variation of the bus and hides the others.
 */
using UnityEngine;

public class StroboController : MonoBehaviour
{
    public GameObject[] variations;

    public void SetVariation(int index)
    {
        for (int i = 0; i < variations.Length; i++)
        {
            variations[i].SetActive(i == index);
        }
    }
}
