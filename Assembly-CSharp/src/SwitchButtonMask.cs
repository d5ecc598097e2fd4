/*
 * Hides its object on enable unless the named control switch is on in the client config, and
 * switch_twk_xdc3 always counts as on.
 */
using UnityEngine;
using AppCore;
using Common;

public class SwitchButtonMask : MonoBehaviour
{
    [SerializeField] SwitchNames switchName;

    public static bool Check(SwitchNames Name)
    {

        if (Name == SwitchNames.switch_twk_xdc3)
        {
            return true;
        }

        return LiveController.Instance.ClientConfig.GetControlSwitchState(Name.ToString());
    }
    void OnEnable()
    {
        gameObject.SetActive(Check(switchName));
    }
}
