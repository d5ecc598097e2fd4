/*
 * Static shortcuts for the waiting overlay: Show and ShowEmpty open the same view and differ only
 * in the SetEmpty mode, while Hide closes it.
 */
using Common;
using UnityEngine;

public static class Waiting
{
    public static void Hide()
    {
        UIViewManager.HidView(UIWaitingView.VIEW_NAME);
    }
	
	public static void Show()
    {
        var waitingView = UIViewManager.ShowView(UIWaitingView.VIEW_NAME) as UIWaitingView;
        waitingView.SetEmpty(false);
    }

	public static void ShowEmpty()
    {
        var waitingView = UIViewManager.ShowView(UIWaitingView.VIEW_NAME) as UIWaitingView;
        waitingView.SetEmpty(true);
	}
}
