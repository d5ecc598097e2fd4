using AppCore;
using Common;
using Models;

/// <summary>
/// Base of the PVE result views: the level of the fight that settled; fighting again opens that
/// level's preview. A PVE fight has no replay.
/// </summary>
public abstract class BasePveFightResultView : BaseFightResultView
{
    private PVELevel _level;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        _level = Singleton<FightManager>.Instance.Controller?.Map.PVELevel;
    }

    protected override void DoMatchAgain(UIBaseView view)
    {
        if (_level != null)
        {
            UIViewManager.ShowView(UIPveLevelAwardPreviewView.VIEW_NAME).CustomAction(_level);
        }
    }

    protected override void DoReplay()
    {
    }
}
