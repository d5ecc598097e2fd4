/*
 * Plays a video in a dialog: ShowVideoDialog sets the title and builds the URL from the client
 * config's video base plus a relative path, OnClickPlay prepares the player, and the
 * prepare-completed handler hooked in DoInit starts playback.
 */
using Common;
using UnityEngine;
using UnityEngine.Video;

public class UIVideoDialogView : UIBaseView
{
    public const string VIEW_NAME = "UIVideoDialogView";

    public VideoPlayer m_VP;

    public string Url;

    public UnityEngine.UI.Text m_labTitle;

    public static void ShowVideoDialog(string Title, string Url)
    {
        var videoDialogView = UIViewManager.ShowView(VIEW_NAME) as UIVideoDialogView;

        videoDialogView.m_labTitle.text = Title;
        videoDialogView.m_VP.targetCamera = UnityEngine.Camera.main;
        //视频的网络路径
        videoDialogView.Url = Singleton<AppCore.LiveController>.Instance.ClientConfig.VideoUrl + Url;
        //加载视频
        videoDialogView.OnClickPlay();
    }

    public void OnClickPlay()
    {
        // Stops any current playback before switching the url and preparing again.
        m_VP.Stop();
        m_VP.url = Url;
        m_VP.Prepare();
    }

    protected override void DoInit()
    {
        base.DoInit();
        // Hooked once at init, so every later Prepare, including repeat clicks on play, ends in
        // Play.
        m_VP.prepareCompleted += M_VP_prepareCompleted;
    }

    /// <summary>
    /// Plays once preparation completes.
    /// </summary>
    private void M_VP_prepareCompleted(VideoPlayer source)
    {
        source.Play();
    }
}
