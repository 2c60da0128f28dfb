using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Shows one of its options. A click steps to the next one and sends it to eventListener.
/// </summary>
public class SelectBox : MonoBehaviour, IPointerClickHandler
{
    [System.Serializable]
    public class SelectBoxEvent : UnityEngine.Events.UnityEvent<string>
    {
    }

    public string[] options;
    public Text label;
    public SelectBoxEvent eventListener;

    public void OnPointerClick(PointerEventData eventData) {
        if (options.Length > 0) {
            setValue(options[(System.Array.IndexOf(options, label.text) + 1) % options.Length]);
            eventListener.Invoke(label.text);
        }
    }

    public void setValue(string value) {
        label.text = value;
    }
}
