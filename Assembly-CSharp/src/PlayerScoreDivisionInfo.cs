/*
 * Fills a player card with the head icon, the name and a rank line. The rank line depends on the
 * game mode: Competition looks up the division from DivisionExp, and every other mode looks up a
 * title from Score. SetData writes every bound field on each call.
 */
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScoreDivisionInfo : MonoBehaviour
{
    [Tooltip("头像")]
    [SerializeField]
    private HeadIcon headIcon;
    [Tooltip("名字")]
    [SerializeField]
    private Text nickname;
    [Tooltip("段位/称号")]
    [SerializeField]
    private Text division;
    [Tooltip("星数/分数")]
    [SerializeField]
    private Text stars;

    public void SetData(GameMode gameMode, Player player)
    {
        nickname.text = player.NickName;
        headIcon.Refresh(player.HeadIcon, player.HeadFrame);
        if (gameMode == GameMode.Competition)
        {
            // The division entry supplies both the name and the star count, and the localized Star
            // text is appended after the count.
            var divisionItem = Singleton<DivisionManager>.Instance.GetItem(player.DivisionExp);
            division.text = divisionItem.Name;
            stars.text = string.Format("{0}{1}", divisionItem.DivisionStar, Language.Star);
        }
        else
        {
            division.text = Singleton<ScoreManager>.Instance.GetItem(player.Score).Name;
            stars.text = player.Score.ToString();
        }
    }
}
