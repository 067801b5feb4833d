/*
 * Stands in for Unity's UI package (UnityEngine.UI) and UnityEngine.Events: widgets hold their
 * values, and a button's onClick calls its listeners when invoked. Nothing is drawn.
 */
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Networking
{
}
