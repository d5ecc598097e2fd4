/*
 * Invisible graphic that always fails its raycast test, so hits go to whatever lies beneath; it
 * invokes onClick when the left mouse button is released while it is being tested.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

[RequireComponent(typeof(CanvasRenderer))]
public class PenetrableButton : MaskableGraphic, ICanvasRaycastFilter
{
    [System.Serializable]
    public class OnClickEvent : UnityEvent { };

    [SerializeField]
    private OnClickEvent onClick;

    bool ICanvasRaycastFilter.IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            onClick.Invoke();
        }
        return false;
    }
}
