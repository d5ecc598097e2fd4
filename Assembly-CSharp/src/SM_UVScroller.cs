/*
 * Each frame adds speed times frame time to running X and Y offsets and applies them to one
 * material's main texture, scrolling it at a frame-rate-independent rate.
 */
using UnityEngine;

public class SM_UVScroller : MonoBehaviour
{
    public int targetMaterialSlot;
    public float speedX;
    public float speedY = 0.5f;

    float timeWentX, timeWentY;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        timeWentY += Time.deltaTime * speedY;
        timeWentX += Time.deltaTime * speedX;

        // Renderer.materials hands back per-renderer material instances; targetMaterialSlot must
        // index into that array.
        gameObject.GetComponent<Renderer>().materials[targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
    }
}
