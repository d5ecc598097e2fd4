/*
 * Role-creation screen where the player picks a sex and a nickname. Confirming chains two server
 * requests: ModifyNickName first, then, on its success reply, TakeDefaultRole. Success of
 * TakeDefaultRole closes this view and opens the lobby. Reply handlers are attached to
 * PlayerController when opening starts and detached when closing starts, so only an open view
 * receives them. Each accepted request (code 0) shows the waiting indicator, and its reply handler
 * hides it.
 */
using AppCore;
using AppCore.Controllers;
using Models;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Common;

public class UITakeDefaultRoleView : UIBaseView
{
    public const string VIEW_NAME = "UITakeDefaultRoleView";
    [SerializeField]
    private InputField _nickNameInput;
    [SerializeField]
    private Toggle _maleBtn;
    [SerializeField]
    private Toggle _femaleBtn;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        PlayerController playerController = Singleton<PlayerController>.Instance;
        // += keeps any handlers other views registered on the controller.
        playerController.OnModifySex += this.OnModifySex;
        playerController.OnModifyNickName += this.OnModifyNickName;
        playerController.OnTakeDefaultRole += this.OnTakeDefaultRole;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        Player myPlayer = Singleton<PlayerManager>.Instance.MyPlayer;
        // A player whose Sex is neither Male nor Female leaves both toggles off.
        this._maleBtn.isOn = (myPlayer.Sex == Sex.Male);
        this._femaleBtn.isOn = (myPlayer.Sex == Sex.Female);
        this._nickNameInput.text = Singleton<PlayerManager>.Instance.MyPlayer.NickName;
        Singleton<GuideManager>.Instance.ShowGuide("Default_Disguise1");
        HintUtility.ShowHintAtErrorCode(Singleton<PlayerController>.Instance.ReportOperation(OperationLogReason.OpenTakeDefaultRoleUI, ""));
        Singleton<PlatformManager>.Instance.CurrentPlatform.ReportOperation(PlatformReportOperationReason.CreateRoleUI);
    }

    protected override void DoCloseStart()
    {
        PlayerController playerController = Singleton<PlayerController>.Instance;
        // -= matches on target and method, so a new delegate for the same method removes the one
        // added on open.
        playerController.OnModifySex -= this.OnModifySex;
        playerController.OnModifyNickName -= this.OnModifyNickName;
        playerController.OnTakeDefaultRole -= this.OnTakeDefaultRole;
        base.DoCloseStart();
    }

    public void OnClickRandomNickname()
    {
        this._nickNameInput.text = Singleton<NameLibrary>.Instance.RandName();
    }

    /// <summary>
    /// Maps one boolean onto the two sex toggles: true turns male on, false turns female on.
    /// </summary>
    public void OnFashionChange(bool Value)
    {
        if (Value)
        {
            this._maleBtn.isOn = true;
        }
        else
        {
            this._femaleBtn.isOn = true;
        }
    }
    /// <summary>
    /// Each sex toggle sends ModifySex as soon as it turns on, so the sex is changed on the server
    /// right away rather than at confirmation.
    /// </summary>
    public void OnSexFemaleChange(bool Value)
    {
        if (Value)
        {
            int num = Singleton<PlayerController>.Instance.ModifySex(Sex.Female);
            if (num == 0)
            {
                Waiting.Show();
            }
            HintUtility.ShowHintAtErrorCode(num);
        }
    }

    public void OnSexMaleChange(bool Value)
    {
        if (Value)
        {
            int num = Singleton<PlayerController>.Instance.ModifySex(Sex.Male);
            if (num == 0)
            {
                Waiting.Show();
            }
            HintUtility.ShowHintAtErrorCode(num);
        }
    }

    public void OnClickTakeRole()
    {
        // Only the nickname is sent here; OnModifyNickName requests the default role after the
        // server accepts the name.
        int num = Singleton<PlayerController>.Instance.ModifyNickName(this._nickNameInput.text);
        if (num == 0)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(num);
        }
        // Both operation reports go out whether or not the nickname request was accepted.
        Singleton<PlatformManager>.Instance.CurrentPlatform.ReportOperation(PlatformReportOperationReason.ClickCreateRole);
        HintUtility.ShowHintAtErrorCode(Singleton<PlayerController>.Instance.ReportOperation(OperationLogReason.ClickCreateRole, ""));
    }

    private void OnModifySex(PlayerController arg1, int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
        Waiting.Hide();
    }
    /// <summary>
    /// A successful reply immediately requests TakeDefaultRole and returns with the waiting
    /// indicator shown again. If that request is refused, its code is shown and the chain stops,
    /// leaving the player on this screen.
    /// </summary>
    private void OnModifyNickName(PlayerController arg1, int rspCode)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(rspCode);
        
        if(rspCode == 0)
        {
            int num = Singleton<PlayerController>.Instance.TakeDefaultRole();
            if (num == 0)
            {
                Waiting.Show();
                return;
            }
            HintUtility.ShowHintAtErrorCode(num);
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(rspCode);
        }
    }

    /// <summary>
    /// The enter-game and create-player reports are sent for every reply, success or not. Only code
    /// 0 closes this view and opens UILobbyView; any other code keeps the player here to try again.
    /// </summary>
    private void OnTakeDefaultRole(PlayerController arg1, int code)
    {
        Waiting.Hide();
        Singleton<PlatformManager>.Instance.CurrentPlatform.ReportOperation(PlatformReportOperationReason.EnterGame);
        HintUtility.ShowHintAtErrorCode(Singleton<PlayerController>.Instance.ReportOperation(OperationLogReason.CreatePlayer, ""));
        if (code == 0)
        {
            base.Close();
            UIViewManager.ShowView("UILobbyView", null, null, false);
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }
}
