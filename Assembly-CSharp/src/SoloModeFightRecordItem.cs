/*
 * Fills one row of a solo-mode result list for one player. Each of the three SetSettleData
 * overloads, for fun, competition and room results, runs SetSettleBaseData first and then fills
 * the score or division cells it needs. The base step resets the badges and score cells and
 * colours the row for the local player or for others. It then shows either time spent or cleared
 * cells, depending on map.IsPropsMode, and decides the record and combo badges from the same
 * result.
 */
using System;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;

public class SoloModeFightRecordItem : FightRecordBaseItem
{
    public const string RES_PATH = "Views/Fight/SoloModeFightRecordItem";

    [SerializeField] private Color _myColor;
    [SerializeField] private Color _othersColor;

    [Space] [SerializeField] private Image isMySelf;

    /// <summary>
    /// SetRankings indexes this with the ranking itself for rankings up to 3, so it needs at least
    /// four entries.
    /// </summary>
    [Space] [Tooltip("单局排名")] [SerializeField] private Sprite[] rankingIcons;
    [Tooltip("单局排名")] [SerializeField] private Image rankingImg;
    [Tooltip("单局排名")] [SerializeField] private Text rankingText;

    [Space] [SerializeField] private HeadIcon headIcon;
    [SerializeField] private PlayerSexIcon playerSex;
    [SerializeField] private Text nickname;

    [Space] [Tooltip("连消高手")] [SerializeField]
    private GameObject _lianXianGaoShou;

    [Tooltip("全服新纪录")] [SerializeField] private GameObject _danTuXinJiLu;
    [Tooltip("个人新纪录")] [SerializeField] private GameObject _geRenXinJiLu;

    [Space] [Tooltip("清除元素")] [SerializeField]
    private Text clear;

    [Tooltip("最大连消数")] [SerializeField]
    private Text combo;

    [Tooltip("消除耗时")] [SerializeField] private Text spentTime;

    [Tooltip("积分")] [SerializeField] private Text score;

    [Tooltip("段位")] [SerializeField] private Image division;
    [Tooltip("段位")] [SerializeField] private Text divisionText;

    private void SetSettleBaseData(Map map, bool minSpentTimeResult, long fightRecordId, LineGridRace race,
        PersonalLineGridRace pRace, bool battleIsEnded, in IFightSettleDetails result)
    {
        // Sets IsSelf, which the colours and buttons below read.
        Init(fightRecordId, result);
        // All badges and the score and division cells start hidden; the checks below and the
        // overloads turn on only what applies.
        _lianXianGaoShou.SetActive(false);
        _danTuXinJiLu.SetActive(false);
        _geRenXinJiLu.SetActive(false);
        score.enabled = false;
        division.enabled = false;
        divisionText.enabled = false;
        var color = IsSelf ? _myColor : _othersColor;
        rankingText.color = color;
        nickname.color = color;
        clear.color = color;
        combo.color = color;
        score.color = color;
        divisionText.color = color;
        isMySelf.enabled = IsSelf;
        // The local player's row has no like, add-friend or report buttons.
        giveLikeBtn.gameObject.SetActive(!IsSelf);
        addFriendBtn.gameObject.SetActive(!IsSelf);
        reportCheaterBtn.gameObject.SetActive(!IsSelf);
        var playerInfo = result.PlayerInfo;
        nickname.text = playerInfo.NickName;
        playerSex.Sex = playerInfo.Sex;
        headIcon.Refresh(playerInfo.HeadIcon, playerInfo.HeadFrame);
        // Shown as max combo over ValidCellsMaxCount / 2 - 1 with integer division; for example,
        // 40 valid cells and a combo of 12 give 12/19.
        combo.text = $"{result.MaxComboCount}/{result.ValidCellsMaxCount / 2 - 1}";
        // Outside props mode the row shows time spent; in props mode it shows cleared cells
        // instead.
        var isPassFighting = !map.IsPropsMode;
        clear.gameObject.SetActive(!isPassFighting);
        spentTime.gameObject.SetActive(isPassFighting);
        if (isPassFighting)
        {
            // Ranking and final time appear only once this player has finished or the whole battle
            // has ended; until then the row shows a dash and an escaped or in-progress label.
            if (result.CompletedBattle || battleIsEnded)
            {
                SetRankings(result.Ranking);
                if (result.Escaped)
                {
                    spentTime.text = Language.Escaped;
                }
                else if (result.UnerasedAllCells)
                {
                    // Minutes, seconds and hundredths: 83.456 seconds gives 1, 23 and 45.
                    spentTime.text = string.Format(Language.SettleSpentTimeFormat,
                        result.SpentTime.Minutes,
                        result.SpentTime.Seconds,
                        result.SpentTime.Milliseconds / 10);
                }
                else
                {
                    spentTime.text = Language.Uncompleted;
                }
            }
            else
            {
                rankingImg.enabled = false;
                rankingText.text = "-";
                rankingText.enabled = true;
                spentTime.text = result.Escaped ? Language.Escaped : Language.Battling;
            }
        }
        else
        {
            SetRankings(result.Ranking);
            clear.text = $"{result.PersonalErasedCellsCount}/{result.ValidCellsMaxCount}";
        }

        //时间最短 或者 清场
        if (isPassFighting)
        {
            // Record badges need result.UnerasedAllCells. The server-wide badge also needs
            // minSpentTimeResult and either no stored race or a time below race.Duration, which is
            // counted in milliseconds.
            if (result.UnerasedAllCells)
            {
                if (minSpentTimeResult)
                {
                    if (race != null)
                    {
                        var duration = TimeSpan.FromMilliseconds(race.Duration);
                        _danTuXinJiLu.gameObject.SetActive(result.SpentTime < duration);
                    }
                    else
                    {
                        _danTuXinJiLu.gameObject.SetActive(true);
                    }
                }

                //自己 个人最佳时间
                if (IsSelf)
                {
                    // The personal badge is only for the local player: it shows when there is no
                    // personal record, or when this time beats it.
                    if (pRace != null)
                    {
                        var duration = TimeSpan.FromMilliseconds(pRace.Duration);
                        _geRenXinJiLu.gameObject.SetActive(result.SpentTime < duration);
                    }
                    else
                    {
                        _geRenXinJiLu.gameObject.SetActive(true);
                    }
                }
            }
        }
        else
        {
            //最大连消数
            if (result.MaxComboCount >= result.ValidCellsMaxCount / 2 - 1)
            {
                // Uses the same threshold as the combo text: with 40 valid cells, 18 earns no
                // badge and 19 does.
                _lianXianGaoShou.gameObject.SetActive(true);
            }
        }
    }

    private void SetRankings(int rankings)
    {
        // Rankings up to 3 use the icon at that index; larger ones are written as text, so a
        // ranking of 7 shows 7.
        if (rankings <= 3)
        {
            rankingText.enabled = false;
            rankingImg.sprite = rankingIcons[rankings];
            rankingImg.enabled = true;
        }
        else
        {
            rankingImg.enabled = false;
            rankingText.text = rankings.ToString();
            rankingText.enabled = true;
        }
    }

    public void SetSettleData(Map map, bool minSpentTimeResult, long fightRecordId, bool battleEnded,
        LineGridRace race,
        in FunModeSettleInfo result)
    {
        // The result's own PersonalRaceRecord supplies the personal best for the badge.
        SetSettleBaseData(map, minSpentTimeResult, fightRecordId, race, result.PersonalRaceRecord, battleEnded,
            result);
        if (result.CompletedBattle || battleEnded)
        {
            // Positive scores get a plus sign, so 5 shows as +5, while 0 and negative scores show
            // as they are.
            score.text = $"{(result.Score > 0 ? "+" : string.Empty)}{result.Score}";
        }
        else
        {
            score.text = "-";
        }

        score.enabled = true;
    }

    public void SetSettleData(Map map, bool minSpentTimeResult, long fightRecordId, bool battleEnded,
        LineGridRace race, in CompetitionModeSettleInfo result)
    {
        SetSettleBaseData(map, minSpentTimeResult, fightRecordId, race, result.PersonalRaceRecord, battleEnded,
            result);

        if (result.CompletedBattle || battleEnded)
        {
            // The division comes from the experience after the match, DivisionExp plus Score; for
            // example, 530 and -40 look up the division for 490. The score cell stays hidden in
            // this branch.
            var info =
                Common.Singleton<Models.DivisionManager>.Instance.GetItem(result.DivisionExp + result.Score);
            division.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Division", info.Icon);
            division.enabled = true;
            divisionText.text = info.Name;
            divisionText.enabled = true;
        }
        else
        {
            // Before the end, a dash takes the place of the division, which stays hidden.
            score.text = "-";
            score.enabled = true;
        }
    }

    public void SetSettleData(Map map, bool minSpentTimeResult, long fightRecordId, bool battleEnded,
        LineGridRace race, RoomModeSettleInfo result)
    {
        SetSettleBaseData(map, minSpentTimeResult, fightRecordId, race, result.PersonalRaceRecord, battleEnded,
            result);

        if (result.CompletedBattle || battleEnded)
        {
            // Room scores are shown without a plus sign.
            score.text = result.Score.ToString();
        }
        else
        {
            score.text = "-";
        }

        score.enabled = true;
    }

    /// <summary>
    /// Toggles the button's parent, whereas SetSettleBaseData toggles the button itself, so both
    /// must be active for the button to appear.
    /// </summary>
    public override void SetBtnActive(ButtonType btnType, bool show)
    {
        switch (btnType)
        {
            case ButtonType.GiveLike:
                giveLikeBtn.transform.parent.gameObject.SetActive(show);
                break;
            case ButtonType.AddFriend:
                addFriendBtn.transform.parent.gameObject.SetActive(show);
                break;
            case ButtonType.ReportCheater:
                reportCheaterBtn.transform.parent.gameObject.SetActive(show);
                break;
        }
    }
}
