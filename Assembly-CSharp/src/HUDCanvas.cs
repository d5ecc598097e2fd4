/*
 * Publishes the latest awakened instance's transform in a static field, which is cleared when any
 * instance is destroyed.
 */
using UnityEngine;

public class HUDCanvas : MonoBehaviour
{
    public static Transform HUDCanvasTransform;
    void Awake()
    {
        HUDCanvasTransform = transform;
    }

    void OnDestroy()
    {
        HUDCanvasTransform = null;
    }
}
