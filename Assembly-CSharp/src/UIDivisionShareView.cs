/*
 * Refreshes on open, invokes CropScreen by method name after 0.2 seconds and Close after one
 * second.
 */
using UnityEngine;

public class UIDivisionShareView : UIBaseView
{
    public const string VIEW_NAME = "UIDivisionShareView";

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Refresh();
        Invoke("CropScreen", 0.2f);
        Invoke("Close", 1);
    }

    void CropScreen()
    {
        UICropScreenView.ShowCropScreenView(Language.ShareDivisionContent);
    }
}
