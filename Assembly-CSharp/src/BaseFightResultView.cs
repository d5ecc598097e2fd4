/*
 * Base result screen for a single fight: it handles the back-to-lobby, back-to-room, fight-again
 * and replay buttons, and subclasses supply the actual rematch and replay. Fight-again only sets a
 * flag and closes the view. The rematch then runs in DoCloseComplete once the close has finished,
 * after which main-scene music resumes.
 */
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using Common;
using DG.Tweening;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单场格斗战绩界面。
/// </summary>
public abstract class BaseFightResultView : UIBaseView
{
    bool _doMatchAgain;

    public long FightId { get; protected set; }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        Singleton<SubSystemUnlockController>.Instance.Check();
    }

    protected override void DoCloseComplete()
    {
        // The rematch starts only after the close completes. The flag is then cleared so that a
        // later close does not start another one.
        if (_doMatchAgain)
            DoMatchAgain(this);
        _doMatchAgain = false;

        //打开主场景音乐
        GameMusic.GetInstance().Play("Art/Music/MainBgm_loop");

        base.DoCloseComplete();
    }

    protected abstract void DoMatchAgain(UIBaseView view);

    protected abstract void DoReplay();

    public void OnClickCheckVideo()
    {
        DoReplay();
    }

    public void OnClickBackToLobby()
    {
        if (Singleton<RoomManager>.Instance.Room != null)
        {
            // LeaveRoom returns a code right away. Success shows a wait indicator until the leave
            // response arrives, and any other code is shown as a hint.
            var code = Singleton<RoomManager>.Instance.LeaveRoom();
            if (code == (int)ErrorCode.Success)
            {
                Waiting.Show();
            }
            else
            {
                HintUtility.ShowHintAtErrorCode(code);
            }
        }
        else
        {
            //从交友房间进来的Game
            Close();
            UIViewManager.HidView(UIChooseFightModeView.VIEW_NAME);
        }
    }

    public void OnClickBackToRoom()
    {
        Close();
    }

    public void OnClickFightAgain()
    {
        _doMatchAgain = true;
        Close();
    }
}
