using AppCore;
using Common;
using Models.Msgs;

/// <summary>
/// Offered when a PVE fight runs out (BuyRebornCountdownState): buy a rebirth and play on, or
/// give up; the view closes once the server takes the answer.
/// </summary>
public class UIPVEBuyRebornDialogView : UIBaseView
{
    public const string VIEW_NAME = "UIPVEBuyRebornDialogView";

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Singleton<FightManager>.Instance.OnPVEBuyRebornRsp += OnPVEBuyRebornRsp;
    }

    protected override void DoCloseStart()
    {
        Singleton<FightManager>.Instance.OnPVEBuyRebornRsp -= OnPVEBuyRebornRsp;
        base.DoCloseStart();
    }

    public void OnClickBuy()
    {
        HintUtility.ShowHintAtErrorCode(Singleton<FightManager>.Instance.PVEBuyReborn(true));
    }

    public void OnClickCancel()
    {
        HintUtility.ShowHintAtErrorCode(Singleton<FightManager>.Instance.PVEBuyReborn(false));
    }

    private void OnPVEBuyRebornRsp(FightManager fightManager, PVEBuyRebornRspMsg msg)
    {
        HintUtility.ShowHintAtErrorCode(msg.ErrorCode);
        if (msg.ErrorCode == 0)
        {
            Close();
        }
    }
}
