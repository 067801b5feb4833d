/*
 * A button of a bus customisation list, with its label or icon, lock and selection outline.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AccesoryButton : MonoBehaviour
{
    public Button btn;
    public TextMeshProUGUI label;
    public Image img;
    public MeshFilter meshFilter;
    public GameObject lockGO;
    public OutlineElement outlineElement;
}
