/*
 * Moves the object forward by Speed on each physics step and scrolls the trail material's texture
 * sideways by TrailSpeed, so both rates are per FixedUpdate, not per second.
 */
using UnityEngine;

public class TankAlwaysForward : MonoBehaviour
{
    public Material TrailMaterial;
    public float Speed;
    public float TrailSpeed;

    // Update is called once per frame
    void FixedUpdate()
    {
        transform.position += transform.forward * Speed;
        TrailMaterial.mainTextureOffset = new Vector2(TrailMaterial.mainTextureOffset.x + TrailSpeed,
                                                      TrailMaterial.mainTextureOffset.y);
    }
}
