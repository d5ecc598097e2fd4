/*
 * Row for one parent achievement. Refresh shows the icon, texts, done date and a progress bar from
 * the player's record, and clicking the row opens UIAchivChildView for it. Every frame, Update
 * turns on the hint image when any record whose parent is this achievement is Finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;
using Common;
using Models;

public class UIAchivItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Achiev/PFBAchivItem";
    public SpriteAtlas m_SA;
    public Image m_imgIcon;
    public Text m_labName;
    public Text m_labDesc;
    public Text m_labDoneTime;
    public Slider m_Slider;
    public Text m_labProgress;
    public Image m_imgHint;
    
    private AchievementDefine m_AD;
    
    public void Refresh(AchievementDefine AD)
    {
        m_AD = AD;

        m_imgIcon.sprite = m_SA.GetSprite(AD.Icon);
        m_labName.text = AD.DisplayName;
        m_labDesc.text = AD.Description;

        AchievementRecord data = Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer.AchievementRecords[m_AD.Name];
        Misc.SetActive(m_labDoneTime.transform.parent.gameObject, data.IsObtained);
        
        var time = UnixTimestamp.ToDateTime(data.FinishedTimestamp).ToLocalTime();
        m_labDoneTime.text = string.Format("{0}-{1}-{2}", time.Year, time.Month, time.Day);
        
        // Progress over MaxProgress; for example, 3 of 8 gives 0.375, a slider value of 0.375 and
        // the label 38%.
        float val = (float)data.Progress / (float)AD.MaxProgress;
        m_Slider.value = val;
        m_labProgress.text = string.Format("{0}%", System.Math.Round(val * 100));
    }
    
    public void OnClick()
    {
        UIAchivChildView _temp = (UIViewManager.ShowView(UIAchivChildView.VIEW_NAME) as UIAchivChildView);
        _temp.Refresh(m_AD);
    }

    private void Update()
    {
        // Nothing to check before the first Refresh.
        if(m_AD == null)
        {
            return;
        }
        // Cleared first, so it stays off unless the loop finds a finished child and returns early.
        m_imgHint.enabled = false;
        var rules = Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer.AchievementRecords;    
        foreach (var item in rules)
        {
            if (item.Value.State == AchievementState.Finished
                && item.Value.Define.ParentAchievement == m_AD.Name)
            {               
                m_imgHint.enabled = true;              
                return;
            }
        }      
    }
}
