/*
 * Stands in for Unity's TextMesh Pro package: the two text components hold their text.
 */
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }

    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
    }
}
