/*
 * Fires one projectile from the nozzle on Space and plays the attached Animation. Presses are
 * ignored while that animation is still playing, so the animation's length sets the fire rate.
 */
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public class TankWeaponController : MonoBehaviour
{
    public TankProjectile ProjectilePrefab;
    public Transform Nozzle;

    private Animation _animation;

    private void Awake()
    {
        _animation = GetComponent<Animation>();
    }

    private void Update()
    {
        if (!_animation.isPlaying && Input.GetKeyDown(KeyCode.Space))
        {
            _animation.Play();
            Instantiate(ProjectilePrefab, Nozzle.position, Nozzle.rotation);
        }
    }
}
