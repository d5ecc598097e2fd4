/*
 * Fills one child-achievement row from its definition and from the player's matching record: name,
 * description, obtaining way, icon, done date, progress count and up to m_Awards.Length award
 * slots. Clicking the row opens a text dialog with the obtaining description.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;
using Common;
using Models;

public class UIAchivChildItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Achiev/PFBAchiveChildItem";

    public SpriteAtlas m_SA;
    public Image m_imgIcon;
    public Text m_labName;
    public Text m_labDesc;
    public Text m_labDoneTime;
    public Text m_labWay;

    private AchievementDefine m_AD;
    public UIAchivAward[] m_Awards;
    public Text m_labCount;
    
    public void Refresh(AchievementDefine AD)
    {
        m_AD = AD;

        m_labWay.text = m_AD.ObtainingDescription;         // 获取途径

        m_labDesc.text = m_AD.Description;
        m_labName.text = m_AD.DisplayName;
        m_imgIcon.sprite = m_SA.GetSprite(AD.Icon);         // 设置图标

        // Progress, done state and date come from the player's record, keyed by the definition's
        // Name, not from the definition itself.
        var data = Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer.AchievementRecords[m_AD.Name];
        // The date panel two levels up shows only once the record is obtained, though the date
        // text is filled either way.
        Misc.SetActive(m_labDoneTime.transform.parent.parent.gameObject, data.IsObtained);
        var time = UnixTimestamp.ToDateTime(data.FinishedTimestamp).ToLocalTime();
        m_labDoneTime.text = string.Format("{0}-{1}-{2}", time.Year, time.Month, time.Day);
       
        m_labCount.text = string.Format("{0}/{1}", data.Progress, m_AD.MaxProgress);
        // Slots beyond the record's award count are hidden; for example, three slots and two
        // awards leave slot 2 off.
        for(int i = 0; i < m_Awards.Length; i++)
        {
            if(i < data.Define.Awards.Length)
            {
                Misc.SetActive(m_Awards[i].gameObject, true);
                m_Awards[i].Refresh(data, i);    
            }
            else
            {
                Misc.SetActive(m_Awards[i].gameObject, false);
            } 
        }
    }
    public void OnClick()
    {
        UITextDialogView.ShowTextDialog(Language.GetAchievWay, m_AD.ObtainingDescription);
    }
}
