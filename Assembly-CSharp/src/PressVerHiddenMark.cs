/*
 * Hides its own GameObject whenever it is enabled while IsPress is true.
 */
using AppCore;
using Common;
using UnityEngine;

public class PressVerHiddenMark : MonoBehaviour
{
    void OnEnable()
    {
        if (Singleton<PlatformManager>.Instance.IsPress())
            gameObject.SetActive(false);
    }
}
