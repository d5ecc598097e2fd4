/*
 * Shows the player's contest place when the view opens, and can swap this view for contest
 * registration.
 */
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using Models;
using Network;
using Common;
using Live;

public class ContestObsoletedView : UIBaseView
{
    public const string VIEW_NAME = "ContestObsoletedView";

    [SerializeField] private Text _text;
    [SerializeField] private GameObject _tips;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        _text.text = string.Format(Language.ContestObsoletedText, Singleton<ContestManager>.Instance.MyRank.Place);
        // The tips object is visible only when the rank's award is neither null nor empty.
        _tips.SetActive(!string.IsNullOrEmpty(Singleton<ContestManager>.Instance.MyRank.Award));
    }

    public void OnClickRegisterNextRound()
    {
        // Closes first, then opens registration. If the shown view isn't a UIContestRegistView,
        // the refresh is skipped.
        Close();
        (UIViewManager.ShowView(UIContestRegistView.VIEW_NAME) as UIContestRegistView)?.RefreshData(Singleton<ContestManager>.Instance.LastRegisteredContestDefineName);
    }
}
