using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chest button of one point award on the daily or weekly mission page: it can be taken once the
/// player's points of that type reach the award's Point, and only once.
/// </summary>
public class UIMissionAward : MonoBehaviour
{
    public Button m_btnTake;
    public Text m_labPoint;
    MissionPointAward m_Award;
    int m_Index;
    MissionType m_Type;

    /// <summary>
    /// total is the page's full point range (the slider's end).
    /// </summary>
    public void Refresh(MissionPointAward award, int index, MissionType type, float total)
    {
        m_Award = award;
        m_Index = index;
        m_Type = type;
        m_labPoint.text = award.Point.ToString();
        m_btnTake.interactable = CanTake();
    }

    public bool CanTake()
    {
        var player = PlayerManager.Instance.MyPlayer;
        if (m_Type == MissionType.Daily)
            return player.DailyMissionPoint >= m_Award.Point && !BitHelper.GetBit(player.DailyMissionPointAwardStates, m_Index);
        return player.WeeklyMissionPoint >= m_Award.Point && !BitHelper.GetBit(player.WeeklyMissionPointAwardStates, m_Index);
    }

    public void OnClickTake()
    {
        var code = m_Type == MissionType.Daily ? MissionManager.Instance.TakeDailyMissionPointAward(m_Index) : MissionManager.Instance.TakeWeeklyMissionPointAward(m_Index);
        HintUtility.ShowHintAtErrorCode(code);
        if (code == ErrorCode.Success)
            Waiting.Show();
    }
}
