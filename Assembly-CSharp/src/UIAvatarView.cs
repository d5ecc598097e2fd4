/*
 * Opening the view initialises and fills the cell-face and avatar pages, then turns on only the
 * first toggle under m_togRoot. Closing clears both pages so that their event subscriptions are
 * released.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAvatarView : UIBaseView
{
    public static string VIEW_NAME = "UIAvatarView";
    public UICellFacePage m_CellFacePage;
    public UIAvatarPage m_AvatarPage;

    public GameObject m_togRoot;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        m_CellFacePage.Init();
        m_AvatarPage.Init();
        m_AvatarPage.Refresh();
        m_CellFacePage.Refresh();

        // Inactive toggles are included too, and indexing [0] assumes m_togRoot holds at least one
        // toggle.
        Toggle[] VTModelToggles = m_togRoot.GetComponentsInChildren<Toggle>(true);
        for (int i = 0; i < VTModelToggles.Length; ++i)
        {
            VTModelToggles[i].isOn = false;
        }
        VTModelToggles[0].isOn = true;
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        m_CellFacePage.Clear();
        m_AvatarPage.Clear();
    }
}
