/*
 * An element that can wear its group's selection outline; eGroupOutline names the groups.
 */
using UnityEngine;

public enum eGroupOutline
{
    LIVERY,
    VELG,
    KLAKSON,
    TELOLET,
    FBUMPER,
    RBUMPER,
    STROBO
}

public class OutlineElement : MonoBehaviour
{
    public RectTransform outline;
    public eGroupOutline group;
    public int id;

    /// <summary>
    /// Moves the outline onto this element and shows it.
    /// </summary>
    public void SetActive()
    {
        outline.SetParent(transform, false);
        outline.localPosition = Vector3.zero;
        outline.gameObject.SetActive(true);
    }
}
