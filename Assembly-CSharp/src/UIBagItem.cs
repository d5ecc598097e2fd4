/*
 * One bag row bound to a PropsRecord, showing its name, count, icon and tips text. Refresh must
 * run before either click handler, since both read m_PR.
 */
using AppCore;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIBagItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Bag/PFBBagItem";
    public Text m_labName;
    public Image m_imgIcon;
    public Text m_labCount;
    public Text m_labTime;
    public Button m_btnUse;
    public Button m_btnIcon;
    PropsRecord m_PR;

    public void Refresh(PropsRecord PR)
    {
        m_PR = PR;
        m_labName.text = m_PR.Define.DisplayName;
        m_labCount.text = PR.Count.ToString();
        m_imgIcon.sprite = SpriteAtlasHelper.GetSprite(PR.Define.IconAtlas, PR.Define.Icon);
        m_labTime.text = m_PR.Define.Tips;

        // Props that cannot be used get a non-interactive icon and a hidden use button.
        m_btnIcon.interactable = PR.Define.CanUse;
        Misc.SetActive(m_btnUse.gameObject, PR.Define.CanUse);
    }

    public void OnClickIcon()
    {
        if (m_PR.Define.CanUse)
        {
            // The icon opens the use dialog only when no JumpView is set; with a JumpView,
            // clicking the icon does nothing.
            if (string.IsNullOrEmpty(m_PR.Define.JumpView))
            {
                UIUseBagItemView View = UIViewManager.ShowView("UIUseBagItemView", null) as UIUseBagItemView;
                View.Refresh(m_PR);
            }
        }
    }

    public void OnClickUse()
    {
        if (string.IsNullOrEmpty(m_PR.Define.JumpView))
        {
            // Uses exactly one unit of the record, and shows the waiting indicator only when the
            // request succeeds.
            int code = Common.Singleton<AppCore.PropsManager>.Instance.Use(m_PR.Id, 1);
            HintUtility.ShowHintAtErrorCode(code);
            if (code == (int)ErrorCode.Success)
            {
                Waiting.Show();
            }
        }
        else
        {
            // Props with a JumpView open that view instead and pass it JumpParam.
            var view = UIViewManager.ShowView(m_PR.Define.JumpView, null);
            view.CustomAction(m_PR.Define.JumpParam);
        }
    }
}
