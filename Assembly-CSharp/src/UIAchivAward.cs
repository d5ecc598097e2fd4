/*
 * Shows one award slot of an achievement. Refresh finds the award definition by its index in the
 * record's award list, then fills the icon and the amount. It shows an effect only when the record
 * is finished. Clicking a finished slot asks the achievement manager to take the award; any other
 * state previews the full award list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;
using Common;
using AppCore;
using Models;

public class UIAchivAward : MonoBehaviour
{
    public Image m_imgIcon;
    public Text m_labCount;
    public SpriteAtlas m_SA;
    public GameObject m_Effect;

    private AchievementRecord m_Record;
    private int m_Index;
    public void Refresh(AchievementRecord Record, int Index)
    {
        m_Record = Record;
        m_Index = Index;

        string ID = Record.Define.Awards[Index];
        AwardDefine AD = DefineManager.Instance.GetDefine<AwardDefine>(ID);
        m_imgIcon.sprite = m_SA.GetSprite(AD.Icon);
        m_labCount.text = AD.Amount.ToString();
        // The effect marks a claimable award, so any state other than Finished hides it.
        Misc.SetActive(m_Effect.gameObject, Record.State == AchievementState.Finished);
    }

    public void OnClick()
    {
        string awardID = m_Record.Define.Awards[m_Index];

        if (m_Record.State == AchievementState.Finished)
        {
            int error = AchievementManager.Instance.TakeAward(m_Record.Define.Name);
            HintUtility.ShowHintAtErrorCode(error);
            if (error == 0)
            {  
                Waiting.Show();
            }
        }
        else
        {
            UIAwardView.ShowAwardView(m_Record.Define.Awards, Language.AwardPreview);
        }   
    }
}
