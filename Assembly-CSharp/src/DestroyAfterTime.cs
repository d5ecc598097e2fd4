using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    public float lifetime;
    // Start is called before the first frame update
    void Start()
    {
        // Invoke finds DestroyMe by name after lifetime seconds, so renaming the method breaks
        // this.
        Invoke("DestroyMe", lifetime);
    }

    private void DestroyMe()
    {
        Destroy(gameObject);
    }
}
