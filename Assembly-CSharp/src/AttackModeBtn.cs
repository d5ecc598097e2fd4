/*
 * Passes a toggle's on/off state, together with the attack mode set in the inspector, to every
 * listener of the serialized click event.
 */
using Models;
using UnityEngine;
using UnityEngine.Events;

public class AttackModeBtn : MonoBehaviour
{
    [SerializeField] private LastStandAttackMode _attackMode;
    public void OnClick(bool isOn)
    {
        _onClick?.Invoke(isOn, _attackMode);
    }

    [System.Serializable]
    public class OnClickEvent : UnityEvent<bool, LastStandAttackMode>
    {
    }
    
    [SerializeField] private OnClickEvent _onClick = new OnClickEvent();
}
