/*
 * Contest mode chooser: one click handler shows an in-development hint, the other opens the
 * contest help view.
 */
using AppCore;
using UnityEngine;

public class UIChooseContestModeView : UIBaseView
{
    public static string VIEW_NAME = "UIChooseContestModeView";
	
	public void OnClickInTheDeveloping()
    {
        HintUtility.ShowHint(Language.InTheDeveloping);
    }

	public void OnClickHelp()
    {
        UIViewManager.ShowView(UIContestHelpView.VIEW_NAME);
    }
}
