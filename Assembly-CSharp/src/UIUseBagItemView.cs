/*
 * Dialog for using a stack of a bag prop. Refresh shows the prop and sets up the count input.
 * OnClickUse sends the chosen count to PropsManager, and on success shows a waiting indicator and
 * closes the dialog.
 */
using UnityEngine.UI;
using UnityEngine.U2D;
using AppCore;
using Models;
using System;





public class UIUseBagItemView : UIBaseView
{
    public const string VIEW_NAME = "UIUseBagItemView";


    public Text m_labName;
    public Text m_labDescript;
    public Image m_imgIcon;
    public IntInputField m_Count;
    PropsRecord m_PR;
    public SpriteAtlas m_SA;

    public void Refresh(PropsRecord PR)
    {
        m_PR = PR;

        m_labName.text = PR.Define.DisplayName;
        m_labDescript.text = PR.Define.Description;
        m_imgIcon.sprite = m_SA.GetSprite(PR.Define.Icon);
        m_Count.Init(1, PR.Count, PR.Count);
    }

    public void OnClickUse()
    {
        // m_PR must be set by Refresh before this runs.
        int Error = PropsManager.Instance.Use(m_PR.Id, m_Count.GetValue());
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == ErrorCode.Success)
        {
            Waiting.Show();
            Close();
        }
    }
}
