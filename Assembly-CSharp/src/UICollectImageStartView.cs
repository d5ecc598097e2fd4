/*
 * Intro screen whose start button closes itself and opens the collection image view.
 */
using UnityEngine;

public class UICollectImageStartView : UIBaseView
{
    public const string VIEW_NAME = "UICollectImageStartView";

    public void OnClickStart()
    {
        Close();
        UIViewManager.ShowView(UICollectImageView.VIEW_NAME);
    }
}
