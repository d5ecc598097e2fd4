/*
 * Closes the nearest UIBaseView on this object or its parents, if one exists.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour
{
    public void OnClick()
    {
        UIBaseView panel = GetComponentInParent<UIBaseView>();
        if (panel != null)
            panel.Close();
    }
}
