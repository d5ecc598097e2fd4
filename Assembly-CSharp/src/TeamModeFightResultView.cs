/*
 * Builds a team result screen from a settle message. DoSetSettleData hides both hints, resets
 * IsWinner and casts the message to the type for the map's mode. The matching handler then sets
 * IsWinner if the local player is in the winning union. It sorts the rows, sends each one to the
 * winner or loser column, creates a row item unless that user is already in the column, and writes
 * the union totals and column headings. DoOpenComplete then reveals a hint after a delay and plays
 * a sound, both based on IsWinner as it stands at that moment. GetItems hands the created rows to
 * the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AppCore;
using DG.Tweening;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Team result screen: rows are split by union into winner and loser columns, each with a union
/// cleared-cells total.
/// </summary>
public class TeamModeFightResultView : BasePvpFightResultView
{
    public const string VIEW_NAME = "TeamModeFightResultView";
    
    [SerializeField]
    private GameObject winnerHint;

    [SerializeField]
    private GameObject loserHint;

    [SerializeField]
    private Text winnerUnionClearCell;

    [SerializeField]
    private Text loserUnionClearCell;

    [SerializeField]
    private Text scoreLabelLeft;

    [SerializeField]
    private Text scoreLabelRight;

    [SerializeField]
    private Transform winnersRoot;

    /// <summary>
    /// Holds the rows of every union that is not WinnerUnion.
    /// </summary>
    [SerializeField]
    private Transform loserSRoot;

    /// <summary>
    /// Real-time seconds PlayAnima waits before showing the win or lose hint; the inspector limits
    /// it to 0.1 to 2.
    /// </summary>
    [SerializeField]
    [Range(0.1f, 2f)]
    private float animaDelay = 1.2f;

    /// <summary>
    /// True only when the local player's row belongs to WinnerUnion; the open-complete sound, the
    /// hint reveal and the share text all read it.
    /// </summary>
    public bool IsWinner { get; private set; }

    /// <summary>
    /// Hints are hidden on every fill; only PlayAnima turns one on.
    /// </summary>
    protected override void DoSetSettleData(in Models.Msgs.INotifyFightSettleMsg data)
    {
        winnerHint.SetActive(false);
        loserHint.SetActive(false);
        FightId = data.FightId;

        // Cleared on every fill because the mode handlers can only set it to true. A mode missing
        // from the switch leaves it false and creates no rows.
        IsWinner = false;

        var map = MapManager.Instance.GetMapByName(data.MapName);
        // Each cast throws InvalidCastException if the message is not the type that belongs to the
        // map's mode.
        switch (map.GameMode)
        {
            case GameMode.Fun:
                SetFunModeSettleData(map, (Models.Msgs.NotifyFunModeSettleMsg) data);
                break;
            case GameMode.Competition:
                SetCompetitionModeSettleData(map, (Models.Msgs.NotifyCompetitionModeSettleMsg) data);
                break;
            case GameMode.Room:
                SetRoomModeSettleData(map, (Models.Msgs.NotifyRoomModeSettleMsg) data);
                break;
        }
    }

    private void SetCompetitionModeSettleData(Map map, Models.Msgs.NotifyCompetitionModeSettleMsg data)
    {
        var myUserId = PlayerManager.MyUserId;
        foreach (var item in data.Results)
        {
            // 当我的ID 等于结算的ID && 占领点的联盟ID 等于我的联盟ID
            if (item.UserId == myUserId && data.WinnerUnion == item.Union)
            {
                IsWinner = true;
            }
        }

        // Rows within each column are ordered by personal cleared cells, most first.
        data.Results.Sort((a, b) => b.PersonalErasedCellsCount - a.PersonalErasedCellsCount);
        int winnerUnionErasedCellsCount = 0;
        int loserUnionErasedCellsCount = 0;
        foreach (var item in data.Results)
        {
            // The division popup opens for the local player's row before the duplicate check, so
            // every repeated settle message opens it again.
            if (item.UserId == myUserId)
            {
                var settle = (CompetitionModeSettleView) UIViewManager.ShowView("CompetitionModeSettleView");
                settle.SetData(data.WinnerUnion == item.Union, item.DivisionExp, item.Score);
            }
            // Any union other than WinnerUnion goes to the loser column, so more than two unions
            // all land there.
            var isWinner = item.Union == data.WinnerUnion;
            Transform root;
            if (isWinner)
            {
                root = winnersRoot;
                // Each row carries its union's total, so the last row seen for a union sets the
                // shown value; all members are expected to report the same total.
                winnerUnionErasedCellsCount = item.UnionErasedCellsCount;
            }
            else
            {
                root = loserSRoot;
                loserUnionErasedCellsCount = item.UnionErasedCellsCount;
            }

            Debug.LogFormat("competition : rank={0};score={1}", item.Ranking, item.Score);
            // The duplicate check runs after the union total was read, so a skipped repeat row
            // still sets that column's total.
            if (CheckUserRepetition(root, item.UserId))
                continue;
            var record =
                this.GetRecordItem<TeamModeFightRecordItem>("Views/Fight/TeamModeFightRecordItem", root);
            record.SetSettleData(map, data.FightId, item, isWinner);
        }
        // A column that got no rows keeps its starting 0. Competition mode shows the union total
        // without adding any combo.
        winnerUnionClearCell.text = winnerUnionErasedCellsCount.ToString();
        loserUnionClearCell.text = loserUnionErasedCellsCount.ToString();
        // Both headings read as division because competition rows show a division badge in place
        // of a score.
        this.scoreLabelLeft.text = Language.Division;
        this.scoreLabelRight.text = Language.Division;
    }

    private void SetFunModeSettleData(Map map, Models.Msgs.NotifyFunModeSettleMsg data)
    {
        var myUserId = PlayerManager.MyUserId;
        foreach (var item in data.Results)
        {
            // 当我的ID 等于结算的ID && 占领点的联盟ID 等于我的联盟ID
            if (item.UserId == myUserId && data.WinnerUnion == item.Union)
            {
                IsWinner = true;
            }
        }

        data.Results.Sort((a, b) => b.PersonalErasedCellsCount - a.PersonalErasedCellsCount);
        int winerUnionErasedCellsCount = 0;
        int loserUnionErasedCellsCount = 0;
        // Each union keeps the largest MaxComboCount found among its rows. The maximum is updated
        // before the duplicate check, so repeated rows are counted too.
        int winnerMaxComboCount = 0, loserMaxComboCount = 0;
        foreach (var item in data.Results)
        {
            Transform root;
            var isWinner = item.Union == data.WinnerUnion;
            if (isWinner)
            {
                root = winnersRoot;
                winnerMaxComboCount = Math.Max(winnerMaxComboCount, item.MaxComboCount);
                winerUnionErasedCellsCount = item.UnionErasedCellsCount;
            }
            else
            {
                root = loserSRoot;
                loserMaxComboCount = Math.Max(loserMaxComboCount, item.MaxComboCount);
                loserUnionErasedCellsCount = item.UnionErasedCellsCount;
            }
            if (CheckUserRepetition(root, item.UserId))
                continue;
            var record =
                this.GetRecordItem<TeamModeFightRecordItem>("Views/Fight/TeamModeFightRecordItem", root);
            // The isWinner argument tells the row which column it is in; the row's own colours
            // depend only on whether it is the local player.
            record.SetSettleData(map, data.FightId, item, isWinner);
        }

        // The union total shown adds the best single combo in that union, e.g. 120 cleared plus
        // max combo 7 shows 127.
        winnerUnionClearCell.text = (winerUnionErasedCellsCount + winnerMaxComboCount).ToString();
        loserUnionClearCell.text = (loserUnionErasedCellsCount + loserMaxComboCount).ToString();
        scoreLabelLeft.text = Language.Score;
        scoreLabelRight.text = Language.Score;
    }

    private void SetRoomModeSettleData(Map map, Models.Msgs.NotifyRoomModeSettleMsg data)
    {
        var myUserId = PlayerManager.MyUserId;
        foreach (var item in data.Results)
        {
            // 当我的ID 等于结算的ID && 占领点的联盟ID 等于我的联盟ID
            if (item.UserId == myUserId && data.WinnerUnion == item.Union)
            {
                IsWinner = true;
            }
        }

        // The comparator subtracts the two counts, so rows with more cleared cells sort first,
        // e.g. 40 comes before 25.
        data.Results.Sort((a, b) => b.PersonalErasedCellsCount - a.PersonalErasedCellsCount);
        int winerUnionErasedCellsCount = 0;
        int loserUnionErasedCellsCount = 0;
        int winnerMaxComboCount = 0, loserMaxComboCount = 0;
        foreach (var item in data.Results)
        {
            Transform root;
            var isWinner = item.Union == data.WinnerUnion;
            if (isWinner)
            {
                root = winnersRoot;
                winerUnionErasedCellsCount = item.UnionErasedCellsCount;
                winnerMaxComboCount = Math.Max(winnerMaxComboCount, item.MaxComboCount);
            }
            else
            {
                root = loserSRoot;

                loserUnionErasedCellsCount = item.UnionErasedCellsCount;
                loserMaxComboCount = Math.Max(loserMaxComboCount, item.MaxComboCount);
            }
            if (CheckUserRepetition(root, item.UserId))
                continue;
            var record =
                this.GetRecordItem<TeamModeFightRecordItem>("Views/Fight/TeamModeFightRecordItem", root);
            record.SetSettleData(map, data.FightId, item, isWinner);
        }

        winnerUnionClearCell.text = (winerUnionErasedCellsCount + winnerMaxComboCount).ToString();
        loserUnionClearCell.text = (loserUnionErasedCellsCount + loserMaxComboCount).ToString();
        scoreLabelLeft.text = Language.Score;
        scoreLabelRight.text = Language.Score;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();

        // The reveal runs in every mode, competition included. A settle message that arrives after
        // opening completes does not change the hint or the sound already chosen.
        StartCoroutine(PlayAnima(IsWinner, animaDelay));

        if (IsWinner)
        {
            UISound.GetInstance().PlayOneShot(winSettleSound);
        }
        else
        {
            UISound.GetInstance().PlayOneShot(loseSettleSound);
        }
    }

    protected override void DoCloseComplete()
    {
        // Clears open-complete callbacks so the next opening does not rerun handlers from this
        // one.
        OnOpenComplete = null;
        // The callbacks are cleared before the base close logic runs.
        base.DoCloseComplete();
    }

    /// <summary>
    /// Winner rows come first in the list, loser rows after.
    /// </summary>
    protected override void GetItems(List<FightRecordBaseItem> items)
    {
        winnersRoot.GetComponentsInChildren<FightRecordBaseItem>(true, items);
        // Inactive loser rows are included and added after all winner rows, so list positions
        // follow the screen's column order.
        foreach (var record in loserSRoot.GetComponentsInChildren<FightRecordBaseItem>(true))
        {
            items.Add(record);
        }
    }

    private IEnumerator PlayAnima(bool isWin, float delay)
    {
        // A real-time wait, so the reveal still happens when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(delay);
        winnerHint.SetActive(isWin);
        loserHint.SetActive(!isWin);
    }

    // 检查是否有重推
    private bool CheckUserRepetition(Transform recordsRoot, int userId)
    {
        // Searches only the column it is given, so the same user placed in the other column is not
        // found. Each skipped repeat is logged as an error.
        var resultItems = recordsRoot.GetComponentsInChildren<TeamModeFightRecordItem>();
        foreach (var resultItem in resultItems)
        {
            if (resultItem.UserId == userId)
            {
                Debug.LogError("TeamModeFightRecordItem UserId:" + userId + " Repeat");
                return true;
            }
        }

        return false;
    }

    public void OnClickShare()
    {
        // IsWinner cannot change between the two checks, so exactly one share text is shown.
        if (IsWinner)
        {
            UICropScreenView.ShowCropScreenView(Language.ShareWinContent);
        }
        if (!IsWinner)
        {
            UICropScreenView.ShowCropScreenView(Language.ShareLoseContent);
        }
    }
}
