/*
 * Sets the camera and weapon animator flags from the W and Space keys and moves forward while W is
 * held. The move is scaled by frame time, so moveSpeed is in units per second.
 */
using UnityEngine;

public class FPSController : MonoBehaviour
{
    public Animator CamAnimator;
    public Animator WeaponAnimator;
    public float moveSpeed;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        CamAnimator.SetBool("Running", Input.GetKey(KeyCode.W));
        WeaponAnimator.SetBool("Fire", Input.GetKey(KeyCode.Space));
        if (Input.GetKey(KeyCode.W))
        {
            transform.position += transform.forward * moveSpeed * Time.deltaTime;
        }
    }
}
