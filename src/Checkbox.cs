/*
 * Toggle control for Unity UI that flips on each click and reports every change through a
 * UnityEvent<bool>, showing the state either by swapping two objects or by sliding a knob.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Checkbox : MonoBehaviour, IPointerClickHandler
{
    [System.Serializable]
    public class CheckBoxEvent : UnityEngine.Events.UnityEvent<bool>
    {
    }

    [SerializeField]
    bool _isChecked;

    /// <summary>
    /// Only a real change redraws and fires eventListener, redraw first; assigning the current
    /// value does nothing.
    /// </summary>
    public bool isChecked {
        get { return _isChecked; }
        set 
        {
            if (_isChecked != value) {
                _isChecked = value;
                updateTogglePosition();
                eventListener.Invoke(value);
            }
        }
    }

    public CheckBoxEvent eventListener;
    public RectTransform toggleTransform;
    public bool isNewStyle;
    public RectTransform onTransform;
    public RectTransform offTransform;

    public void OnPointerClick(PointerEventData eventData) {
        isChecked = !isChecked;
    }
    
    /// <summary>
    /// Runs in the editor when inspector values change, so the visuals follow _isChecked without
    /// invoking the event.
    /// </summary>
    void OnValidate() {
        updateTogglePosition();
    }

    void Update() {

    }

    /// <summary>
    /// New style shows onTransform or offTransform; otherwise the knob moves to local x = 18 when
    /// checked and -18 when not. A missing reference makes it return without changing anything.
    /// </summary>
    void updateTogglePosition()
    {
        if (isNewStyle) {
            if (onTransform == null || offTransform == null)
            {
                return;
            }
            if(isChecked) {
                onTransform.gameObject.SetActive(true);
                offTransform.gameObject.SetActive(false);
            } else {
                onTransform.gameObject.SetActive(false);
                offTransform.gameObject.SetActive(true);
            }
            return;
        }

        if (toggleTransform == null) {
            return;
        }

        if(isChecked) {
            toggleTransform.localPosition = new Vector2(18, 0);
        } else {
            toggleTransform.localPosition = new Vector2(-18, 0);
        }
    }
}
