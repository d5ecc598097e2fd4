/*
 * Keeps the required Toggle on only while a pointer is held down on this object; Start replaces
 * any serialized reference with the sibling Toggle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class MicButton : EventTrigger
{
    [SerializeField]
    private Toggle _toogle;


    private void Start()
    {
        _toogle = GetComponent<Toggle>();
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        _toogle.isOn = true;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        _toogle.isOn = false;
    }
}
