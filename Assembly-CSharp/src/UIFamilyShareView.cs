/*
 * Shows each family member's avatar and hides the unused slots. After 0.2 seconds it opens the
 * crop-screen view with share text built from the family name, and after 1 second it closes
 * itself. Invoke finds both methods by name, so CropScreen and Close must keep their names.
 */
using UnityEngine;
using AppCore;
using Common;

public class UIFamilyShareView : UIBaseView
{
    new public const string VIEW_NAME = "UIFamilyShareView";

    public Avatar[] m_Avatars;

    public void Refresh()
    {
        int i = 0;

        foreach (var member in Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers)
        {
            this.m_Avatars[i].Refresh(member.Value.Fashion);

            Misc.SetActive(this.m_Avatars[i].gameObject, true);
            ++i;
        }

        for (; i < this.m_Avatars.Length; ++i)
        {
            Misc.SetActive(this.m_Avatars[i].gameObject, false);
        }
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        this.Refresh();

        this.Invoke("CropScreen", 0.2f);
        this.Invoke("Close", 1.0f);
    }

    void CropScreen()
    {
        var text = string.Format(Language.ShareFamilyContent, Singleton<FamilyManager>.Instance.MyFamily.Name);
        UICropScreenView.ShowCropScreenView(text);
    }
}
