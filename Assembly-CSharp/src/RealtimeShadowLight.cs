/*
 * Keeps the required Light's shadows in step with the CustomConfig real-time shadow setting, soft
 * when on and none when off; the setting is applied at Start and on every change until the object
 * is destroyed.
 */
using Common;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class RealtimeShadowLight : MonoBehaviour
{
    private Light light;

    void Start()
    {
        light = GetComponent<Light>();
        light.shadows = CustomConfig.RealtimeShadow ? LightShadows.Soft : LightShadows.None;
        CustomConfig.OnRealtimeShadowChangedEvent += OnRealtimeShadowChanged;
    }

    void OnDestroy()
    {
        CustomConfig.OnRealtimeShadowChangedEvent -= OnRealtimeShadowChanged;
    }

    private void OnRealtimeShadowChanged(bool realtimeShadow)
    {
        light.shadows = realtimeShadow ? LightShadows.Soft : LightShadows.None;
    }
}
