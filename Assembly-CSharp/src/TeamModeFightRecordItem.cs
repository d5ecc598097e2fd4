/*
 * Fills one player's row in a team-mode fight result list. Each public SetSettleData overload
 * first runs SetSettleBaseData. That call initialises the base item and hides the score and
 * division widgets. It colours the row and background by whether it is the local player, and fills
 * in name, sex, head icon and the erased/max cell count. The overload then re-enables only the
 * widget its mode needs. SetBtnActive lets the result screen toggle the like, add-friend and
 * report buttons on other players' rows.
 */
using AppCore;
using Common;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable CS0612

public class TeamModeFightRecordItem : FightRecordBaseItem
{
    public const string RES_PATH = "Views/Fight/TeamModeFightRecordItem";

    [SerializeField]
    private Color _selfRowTextColor;

    [SerializeField]
    private Color _otherRowTextColor;

    [SerializeField]
    private Sprite _selfBgpSp;

    [SerializeField]
    private Sprite _otherBgpSp;

    [SerializeField]
    private Image myResultBgp;

    [SerializeField]
    private HeadIcon headIcon;

    [SerializeField] private PlayerSexIcon playeSex;
    
    [SerializeField]
    private Text nickname;

    [SerializeField]
    private Text clear;

    [SerializeField]
    private Text score;

    [SerializeField]
    private Image division;
    
    [SerializeField]
    private Text divisionLabel;

    private void SetSettleBaseData(Map map, long fightRecordId, in IFightSettleDetails result, bool isWin)
    {
        Init(fightRecordId, result);
        // Hidden here so each overload shows only its own column.
        score.enabled = false;
        division.enabled = false;
        divisionLabel.enabled = false;

        var rowTextColor = IsSelf ? _selfRowTextColor : _otherRowTextColor;
        nickname.color = rowTextColor;
        clear.color = rowTextColor;
        score.color = rowTextColor;
        divisionLabel.color = rowTextColor;

        myResultBgp.sprite = IsSelf ? _selfBgpSp : _otherBgpSp;

        // Friend and report buttons start visible only on other players' rows.
        var isSelf = IsSelf;
        addFriendBtn.gameObject.SetActive(!isSelf);
        reportCheaterBtn.gameObject.SetActive(!isSelf);

        var playerInfo = result.PlayerInfo;

        nickname.text = playerInfo.NickName;
        playeSex.Sex = playerInfo.Sex;
        headIcon.Refresh(playerInfo.HeadIcon, playerInfo.HeadFrame);

        // 清除层数
        clear.text =
            $"{(int) result.PersonalErasedCellsCount}/{(int) result.ValidCellsMaxCount}";

        // On team maps these buttons are hidden for every row, overriding the IsSelf choice above.
        if (map.IsTeamMode)
        {
            addFriendBtn.gameObject.SetActive(false);
            reportCheaterBtn.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError(map.IsTeamMode);
        }
    }

    public void SetSettleData(Map map, long fightRecordId, CompetitionModeSettleInfo result, bool isWin)
    {
        SetSettleBaseData(map, fightRecordId, result, isWin);
        // The division is looked up from experience plus this fight's score, e.g. DivisionExp 1200
        // and Score 30 look up 1230.
        var div = Singleton<DivisionManager>.Instance.GetItem(result.DivisionExp + result.Score);
        division.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Division", div.Icon);
        division.enabled = true;
        divisionLabel.text = div.Name;
        divisionLabel.enabled = true;
    }

    public void SetSettleData(Map map, long fightRecordId, FunModeSettleInfo result, bool isWin)
    {
        SetSettleBaseData(map, fightRecordId, result, isWin);
        // Positive scores get a plus sign: 15 shows "+15", while 0 shows "0" and -5 shows "-5".
        score.text = $"{(result.Score > 0 ? "+" : string.Empty)}{result.Score}";
        score.enabled = true;
    }
    public void SetSettleData(Map map, long fightRecordId, RoomModeSettleInfo result, bool isWin)
    {
        SetSettleBaseData(map, fightRecordId, result, isWin);
        score.text = $"{result.Score}";
        score.enabled = true;
    }
    public override void SetBtnActive(ButtonType btnType, bool show)
    {
        // The local player's row never shows these buttons, so requests for it are ignored.
        if (IsSelf)
            return;
        switch (btnType)
        {
            case ButtonType.GiveLike:
                giveLikeBtn.gameObject.SetActive(show);
                break;
            case ButtonType.AddFriend:
                addFriendBtn.gameObject.SetActive(show);
                break;
            case ButtonType.ReportCheater:
                reportCheaterBtn.gameObject.SetActive(show);
                break;
        }
    }
}
