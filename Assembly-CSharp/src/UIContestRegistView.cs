/*
 * Registration screen for a single contest, picked by the define name given to RefreshData. It
 * shows the name, award slots, player counts, a register/cancel button and a ready countdown.
 * DoOpenStart subscribes to ContestManager events and starts a repeating timer; DoCloseStart
 * undoes both. While nothing is registered, each tick requests the challenge contests open for
 * registration, and a successful reply refreshes the view. Register and unregister replies hide
 * the waiting indicator and relabel the button from the manager's state, and the view closes once
 * the contest starts.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIContestRegistView : UIBaseView
{
    public static string VIEW_NAME = "UIContestRegistView";

    public Text m_labName;
    public Text m_labCount;
    public Text m_labBtn;
    public Text m_labCountDown;
    public GameObject m_pnlCountDown;
    public UIContestAwardItem[] m_AwardItems;
    public int m_TimerInterval;
    private ITimer m_Timer;
    /// <summary>
    /// Null until RefreshData runs; every GetContest lookup uses it.
    /// </summary>
    private string m_ContestDefineName;

    public void OnClickClose()
    {
        var Contest = GetContest();
        // Closing while registered asks for confirmation and closes only if the unregister request
        // returns 0; otherwise the view stays open.
        if (ContestManager.Instance.RegisteredContest != null)
        {
            ConfirmDialogView.Confirm(Language.ContestQuitConfirm, (ok) =>
            {
                if (ok)
                {
                    var State = ContestManager.Instance.UnregisterContest();
                    HintUtility.ShowHintAtErrorCode(State);
                    if (State == 0)
                    {
                        Close();
                    }
                }
            });
        }
        else
        {
            Close();
        }
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        ContestManager.Instance.OnRegisteredContestChanged += OnRegisteredContestChanged;
        ContestManager.Instance.OnNotifyContestReady += OnNotifyContestReady;
        ContestManager.Instance.OnRegisterContest += OnRegisterContest;
        ContestManager.Instance.OnUnregisterContest += OnUnregisterContest;
        ContestManager.Instance.OnNotifyContestStarted += OnNotifyContestStarted;
        ContestManager.Instance.OnGetRegisteringContests += OnGetRegisteringContests;
        ContestManager.Instance.OnGetContestPresent += OnGetContestPresent;

        // DoCloseStart destroys and nulls the timer, so each open creates a fresh one and a
        // repeated open does not create a second.
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.System);
            m_Timer.OnTick = OnTick;
            m_Timer.Interval = m_TimerInterval;
            m_Timer.Active = true;
        }
        // A nonzero return is shown immediately; the count itself arrives later in
        // OnGetContestPresent.
        HintUtility.ShowHintAtErrorCode(ContestManager.Instance.GetContestPresent());
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();

        ContestManager.Instance.OnRegisteredContestChanged -= OnRegisteredContestChanged;
        ContestManager.Instance.OnNotifyContestReady -= OnNotifyContestReady;
        ContestManager.Instance.OnRegisterContest -= OnRegisterContest;
        ContestManager.Instance.OnUnregisterContest -= OnUnregisterContest;
        ContestManager.Instance.OnNotifyContestStarted -= OnNotifyContestStarted;
        ContestManager.Instance.OnGetRegisteringContests -= OnGetRegisteringContests;
        ContestManager.Instance.OnGetContestPresent -= OnGetContestPresent;

        m_Timer.Destroy();
        m_Timer = null;
    }

    private void OnGetContestPresent(ContestManager arg1, int Error, int Count)
    {
        if (Count > 0)
        {
            HintUtility.ShowHint(string.Format(Language.ContestPresent, Count));
        }
    }

    private void OnGetRegisteringContests(ContestManager arg1, int Error)
    {
        // Refreshing needs a name, because RefreshData dereferences the contest it looks up.
        if (Error == 0 && !string.IsNullOrEmpty(m_ContestDefineName))
        {
            RefreshData(m_ContestDefineName);
        }
    }

    private void OnTick(ITimer obj)
    {
        // Polling only happens while the player is not registered; once registered,
        // OnRegisteredContestChanged keeps the count line current.
        if (ContestManager.Instance.RegisteredContest == null)
        {
            ContestManager.Instance.GetRegisteringContests(ContestType.Challenge);
        }
    }

    private void OnNotifyContestStarted(ContestManager obj)
    {
        Misc.SetActive(m_pnlCountDown, false);
        Close();
    }

    private void OnUnregisterContest(ContestManager arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        // The label follows the manager's registered state, not the error code, so a failed
        // unregister keeps showing Cancel.
        if (ContestManager.Instance.RegisteredContest == null)
        {
            m_labBtn.text = Language.ContestRegist;
        }
        else
        {
            m_labBtn.text = Language.Cancel;
        }
    }

    private void OnRegisterContest(ContestManager arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            HintUtility.ShowHint(Language.ContestRegistSuccess);
            RefreshData(m_ContestDefineName);
        }
        if (ContestManager.Instance.RegisteredContest == null)
        {
            m_labBtn.text = Language.ContestRegist;
        }
        else
        {
            m_labBtn.text = Language.Cancel;
        }
        // Error 21 gets the ContestRegistCoinNotEnoughHint prompt, and confirming opens the shop
        // view on its togRecommend tab.
        if (Error == 21)
        {
            ConfirmDialogView.Confirm(Language.ContestRegistCoinNotEnoughHint, (ok) =>
            {
                if (ok)
                {
                    UIViewManager.ShowView("UIShopView").CustomAction("togRecommend");
                }
            });
        }
    }

    private void OnNotifyContestReady(ContestManager obj)
    {
        Misc.SetActive(m_pnlCountDown, true);
    }

    private void OnRegisteredContestChanged(ContestManager obj)
    {
        var Contest = GetContest();
        if (Contest != null)
        {
            // Here the remaining count comes from the contest itself; RefreshData instead derives
            // it as MaxRegisterCount minus PlayerCount.
            m_labCount.text = string.Format(Language.ContestCountHint, Contest.PlayerCount, Contest.RemainingPlayerCount);
        }
    }

    private void Update()
    {
        var Contest = GetContest();
        // Rewrites the countdown every frame, but only while the panel is shown, which
        // OnNotifyContestReady and RefreshData (in Ready state) turn on.
        if (Contest != null && m_pnlCountDown.activeSelf)
        {
            m_labCountDown.text = string.Format(Language.ContestCountDown, Contest.Define.DisplayName, ContestManager.Instance.ReadyCountDown.Seconds.ToString());
        }
    }

    private Contest GetContest()
    {
        return ContestManager.Instance.GetCurrentContest(m_ContestDefineName);
    }

    public void RefreshData(string ContestDefineName)
    {
        m_ContestDefineName = ContestDefineName;
        var Contest = GetContest();
        // Requires that GetContest finds a contest for the name; there is no null check here.
        Misc.SetActive(m_pnlCountDown, Contest.State == ContestState.Ready);
        m_labName.text = Contest.Define.DisplayName;
        // Example: 5 slots and 3 award schemes fill slots 0–2 with their scheme and index, and
        // hide slots 3 and 4.
        for(var i = 0; i < m_AwardItems.Length; i++)
        {
            if (i < Contest.Define.AwardSchemes.Length)
            {
                Misc.SetActive(m_AwardItems[i].gameObject, true);
                m_AwardItems[i].Refresh(Contest.Define.AwardSchemes[i], i);
            }
            else
            {
                Misc.SetActive(m_AwardItems[i].gameObject, false);
            }
        }
        // Example: MaxRegisterCount 100 with 37 registered formats 37 and 63 into the hint.
        m_labCount.text = string.Format(Language.ContestCountHint, Contest.PlayerCount, (Contest.Define.MaxRegisterCount - Contest.PlayerCount));
        if (ContestManager.Instance.RegisteredContest == null)
        {
            m_labBtn.text = Language.ContestRegist;
        }
        else
        {
            m_labBtn.text = Language.Cancel;
        }
    }

    public void OnClickRegist()
    {
        var C = GetContest();
        // One button toggles: registering asks for confirmation showing price and currency, while
        // unregistering from here sends the request without asking.
        if (ContestManager.Instance.RegisteredContest == null)
        {
            ConfirmDialogView.Confirm(string.Format(Language.ContestRegistConfirm, C.Define.Price, CurrencyIcon.GetText(C.Define.CurrencyType)), (ok) =>
            {
                if (ok)
                {
                    var State = ContestManager.Instance.RegisterContest(C.DefineName);
                    HintUtility.ShowHintAtErrorCode(State);
                    if (State == 0)
                    {
                        Waiting.Show();
                    }
                }
            });
        }
        else
        {
            var State = ContestManager.Instance.UnregisterContest();
            HintUtility.ShowHintAtErrorCode(State);
            if (State == 0)
            {
                Waiting.Show();
            }
        }
    }
}
