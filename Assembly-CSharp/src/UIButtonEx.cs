/*
 * Makes the Image ignore clicks on pixels whose alpha is below 0.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonEx : MonoBehaviour {
    
    void Start()
    {
        GetComponent<Image>().alphaHitTestMinimumThreshold = 0.1f;
    }
    void Update()
    {

    }
}
