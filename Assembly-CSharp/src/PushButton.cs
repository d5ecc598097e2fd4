using UnityEngine;
using UnityEngine.UI;

public class PushButton : MonoBehaviour
{

    public Toggle m_Tog;

    // Use this for initialization
    void Start()
    {

    }

    public void OnMouseEnter()
    {

    }

    /// <summary>
    /// Leaving the collider releases the toggle even if the button is still held.
    /// </summary>
    public void OnMouseExit()
    {
        m_Tog.isOn = false;
    }

    /// <summary>
    /// Toggle is on only while the mouse is held down over this collider.
    /// </summary>
    public void OnMouseDown()
    {
        m_Tog.isOn = true;
    }

    public void OnMouseUp()
    {
        m_Tog.isOn = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
