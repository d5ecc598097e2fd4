using UnityEngine;

public class TankProjectile : MonoBehaviour
{
    public float Speed;
    public float Lifetime;
    // Start is called before the first frame update
    void Start()
    {
        // Destroyed Lifetime seconds after spawning. Speed is in units per second.
        Invoke("DestroySelf", Lifetime);
    }

    private void DestroySelf()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.forward * Speed * Time.deltaTime;
    }
}
