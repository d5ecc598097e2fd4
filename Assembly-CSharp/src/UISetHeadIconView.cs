/*
 * Switches between a head-icon panel and a head-frame panel and reports the results of using an
 * icon or frame. Opening the view initialises the icon panel and subscribes to three manager
 * events. It then reapplies both toggles so the panel matching the current toggle is shown.
 * Closing unsubscribes, uninitialises the icon panel and closes the frame panel. Each result
 * handler hides the waiting overlay and shows the hint for its error code.
 */
using UnityEngine;
using UnityEngine.UI;
using Models;
using AppCore;
using Common;

public class UISetHeadIconView : UIBaseView
{
    public static string VIEW_NAME = "UISetHeadIconlView";

    public UITabPage m_TabPage;

    [SerializeField]
    UIHeadIconPnl _headIconPnl;
    [SerializeField]
    UIHeadFramePnl _headFramePnl;

    [SerializeField]
    Toggle _headIconBtn;
    [SerializeField]
    Toggle _headFrameBtn;
    
    protected override void DoInit()
    {
        // Starts with the frame panel closed so only the icon panel can appear first.
        _headFramePnl.Close();
    }

    public override void CustomAction(string Param)
    {
        base.CustomAction(Param);
        // Param is passed straight on as the name of the tab page to activate.
        m_TabPage.ActivePage(Param);
    }

    protected override void DoOpenStart()
    {
        _headIconPnl.Init();

        Singleton<HeadIconManager>.Instance.OnUseBuiltinHeadIcon += OnUseBuiltinHeadIcon;
        Singleton<HeadIconManager>.Instance.OnUsePhotoHeadIcon += OnUsePhotoHeadIcon;
        Singleton<HeadFrameManager>.Instance.OnUse += OnUseHeadFrame;

        // Replays the current toggle states, since no toggle change happens on open to trigger
        // these handlers.
        OnClickSetHeadIcon(_headIconBtn.isOn);
        OnClickSetHeadFrame(_headFrameBtn.isOn);

        base.DoOpenStart();
    }

    protected override void DoCloseStart()
    {
        Singleton<HeadFrameManager>.Instance.OnUse -= OnUseHeadFrame;
        Singleton<HeadIconManager>.Instance.OnUsePhotoHeadIcon -= OnUsePhotoHeadIcon;
        Singleton<HeadIconManager>.Instance.OnUseBuiltinHeadIcon -= OnUseBuiltinHeadIcon;

        _headIconPnl.UnInit();
        _headFramePnl.Close();

        base.DoCloseStart();
    }


    public void OnClickSetHeadIcon(bool isOn)
    {
        // Toggle groups send an off event to the toggle being left, which is ignored here.
        if (!isOn){
            return ;
        }

        _headFramePnl.Close();
        _headIconPnl.Show();
    }

    public void OnClickSetHeadFrame(bool isOn)
    {
        if (!isOn) {
            return ;
        }
        // Only shows the frame panel; the icon panel is not hidden here.
        _headFramePnl.Show();
    }

    void OnUseBuiltinHeadIcon(HeadIconManager sender, int code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(code);
    }
    void OnUseHeadFrame(HeadFrameManager arg1, int code, HeadFrameDefine arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(code);
    }
    void OnUsePhotoHeadIcon(HeadIconManager arg1, int code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(code);
    }
}
