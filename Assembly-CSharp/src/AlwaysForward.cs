using UnityEngine;

public class AlwaysForward : MonoBehaviour
{
    public float Speed;
    public float yRotation;

    // Update is called once per frame
    void Update()
    {
        // Speed is in units per frame, because deltaTime is not applied.
        transform.position += transform.forward * Speed;
        transform.Rotate(Vector3.up, yRotation);
    }
}
