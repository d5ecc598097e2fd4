/*
 * Lets the local player edit nickname, sex and age, and shows their head icon. Each edit sends a
 * request through PlayerController, and a zero error code shows the Waiting overlay. The matching
 * OnModify callback later hides the overlay and shows the server's result code. Handlers are added
 * in DoOpenStart and removed in DoCloseStart, so results only reach the view while it is open.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Models;
using AppCore;
using AppCore.Controllers;

public class UIModifyPlayerInfoView : UIBaseView
{
    public static string VIEW_NAME = "UIModifyPlayerInfoView";
    public HeadIcon m_HeadIcon;
    public InputField m_edtNickname;
    public Text m_labModifyCount;
    public Toggle[] m_togsSex;
    public Dropdown m_comboxAge;
    public SexToggle m_SexFashion;
    [SerializeField] private GetDefaultDisguiseGuide _defaultDisguiseGuide;

    public int m_InitModifyNameTimes = 3;
    private bool bDirty = false;

    public void Refresh()
    {
        Player player = PlayerManager.Instance.MyPlayer;
        m_HeadIcon.SetIsSelf(true);
        m_HeadIcon.Refresh(player.HeadIcon, player.HeadFrame);
        m_edtNickname.text = player.NickName;
        // While free renames remain, the label shows their count. At zero it shows the diamond
        // cost read from Misc.json instead.
        if (player.FreeModifyTimesOfNickName > 0)
        {
            m_labModifyCount.text = string.Format(Language.FreeModifyNameCount, player.FreeModifyTimesOfNickName);
        }
        else
        {
            int DiamondOfModifyNickName = Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json").DiamondOfModifyNickName;
            m_labModifyCount.text = string.Format(Language.ModifyNameCost, DiamondOfModifyNickName);
        }
        // The Sex enum value indexes the toggle array directly, so the toggle order must match the
        // enum.
        m_togsSex[(int)player.Sex].isOn = true;
        // DoInit builds options for ages 1 to 100, so age 1 maps to index 0 and age 30 to index
        // 29.
        m_comboxAge.value = player.Age - 1;
        bDirty = false;
    }

    protected override void DoOpenStart()
    {
        PlayerController.Instance.OnModifyNickName += OnModifyNickName;
        PlayerController.Instance.OnModifyAge += OnModifyAge;
        PlayerController.Instance.OnModifySex += OnModifySex;
        // With a non-empty Fashion, the modify-count label's parent is shown and the SexFashion
        // toggle is hidden; otherwise the reverse.
        var hasFashion = !string.IsNullOrEmpty(PlayerManager.Instance.MyPlayer.Fashion);
        m_labModifyCount.transform.parent.gameObject.SetActive(hasFashion);
        m_SexFashion.gameObject.SetActive(!hasFashion);
        
        base.DoOpenStart();
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        Refresh();
        _defaultDisguiseGuide.Init();
    }

    private void OnModifySex(PlayerController arg1, int Code)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
    }

    private void OnModifyAge(PlayerController arg1, int Code)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
    }

    private void OnModifyNickName(PlayerController arg1, int Code)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
        // Only a successful rename refreshes the form, which reloads the nickname and the
        // free-rename count or cost.
        if (Code == 0)
        {
            HintUtility.ShowHint(Language.ModifyNicknameSuccess);
            Refresh();
        }

    }

    protected override void DoCloseStart()
    {
        // Removes the same handlers added in DoOpenStart and releases the guide set up in
        // DoOpenComplete.
        PlayerController.Instance.OnModifyNickName -= OnModifyNickName;
        PlayerController.Instance.OnModifyAge -= OnModifyAge;
        PlayerController.Instance.OnModifySex -= OnModifySex;
        _defaultDisguiseGuide.UnInit();
        base.DoCloseStart();
    }

    public void OnSexFemaleChange(bool Value)
    {
        // Only a switch to on sends a request; a false value is ignored.
        if (Value)
        {
            int Error = PlayerController.Instance.ModifySex(Sex.Female);
            if (Error == 0)
                Waiting.Show();
            HintUtility.ShowHintAtErrorCode(Error);
        }
    }

    public void OnSexMaleChange(bool Value)
    {
        if (Value)
        {
            int Error = PlayerController.Instance.ModifySex(Sex.Male);
            if (Error == 0)
                Waiting.Show();
            HintUtility.ShowHintAtErrorCode(Error);
        }
    }

    public void OnAgeChange(int Index)
    {
        // The index is zero-based, so index 0 sends age 1, matching the options built in DoInit.
        int Error = PlayerController.Instance.ModifyAge(Index + 1);
        if (Error == 0)
            Waiting.Show();
        HintUtility.ShowHintAtErrorCode(Error);
    }

    public void OnClickModifyNickname()
    {
        Player player = PlayerManager.Instance.MyPlayer;
        string HintText = Language.ModifyNicknameHint;
        // Once no free renames remain, the confirmation text includes the diamond cost.
        if (player.FreeModifyTimesOfNickName == 0)
        {
            int DiamondOfModifyNickName = Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json").DiamondOfModifyNickName;
            HintText = string.Format(Language.CostModifyNicknameHint, DiamondOfModifyNickName);
        }
        ConfirmDialogView.Confirm(HintText, (ok) =>
        {
            if (ok == true)
            {
                // The input field is read when the player confirms, not when the dialog opened.
                int Error = PlayerController.Instance.ModifyNickName(m_edtNickname.text);
                if (Error == 0)
                    Waiting.Show();
                HintUtility.ShowHintAtErrorCode(Error);
            }
        }, true, Language.Confirm, Language.Cancel);
    }

    protected override void DoInit()
    {
        // Builds options labeled 1 through 100 once at init. Refresh relies on this when it sets
        // the value to age minus one.
        for (int i = 0; i < 100; i++)
        {
            m_comboxAge.options.Add(new Dropdown.OptionData((i + 1).ToString()));
        }
        base.DoInit();
    }

    public void OnClickClose()
    {
        Close();
    }

    public void OnClickHeadIcon()
    {
        UIViewManager.ShowView(UISetHeadIconView.VIEW_NAME);
    }
}
