/*
 * Hides its own game object while the UICropScreenView view is open, then restores the state it
 * had when that view opened. It subscribes to the view manager's open and close events in Start.
 * It unsubscribes on quit or destroy, but only if the manager still exists.
 */
using UnityEngine;
public class CropScreenMonitor : MonoBehaviour
{
    bool m_bActiveState = false;
    void Start()
    {
        UIViewManager.GetInstance().OnOpenView += OnOpenView;
        UIViewManager.GetInstance().OnCloseView += OnCloseView;

        m_bActiveState = gameObject.activeSelf;
    }

    void OnApplicationQuit()
    {
        if (UIViewManager.GetInstance() != null)
        {
            UIViewManager.GetInstance().OnOpenView -= OnOpenView;
            UIViewManager.GetInstance().OnCloseView -= OnCloseView;
        }
    }

    void OnDestroy()
    {
        if (UIViewManager.GetInstance() != null)
        {
            UIViewManager.GetInstance().OnOpenView -= OnOpenView;
            UIViewManager.GetInstance().OnCloseView -= OnCloseView;
        }
    }

    public void OnOpenView(string ViewName, UIBaseView View)
    {
        if (ViewName == "UICropScreenView")
        {
            // Captured on open, so an object that was already hidden stays hidden after the view
            // closes instead of being forced active.
            m_bActiveState = gameObject.activeSelf;
            if (m_bActiveState)
            {
                Misc.SetActive(gameObject, false);
            }
        }
    }

    public void OnCloseView(string ViewName, UIBaseView View)
    {
        if (ViewName == "UICropScreenView")
        {
            Misc.SetActive(gameObject, m_bActiveState);
        }
    }
}
