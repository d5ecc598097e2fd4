/*
 * Sends the typed text as a complaint with reason Advice and target 0, and finishes when the
 * player controller raises OnComplain. The handler is attached on open and detached on close, so
 * only an open view reacts. On code 0 the field is cleared, the view closes and a thank-you hint
 * appears.
 */
using AppCore;
using Common;
using UnityEngine.UI;
using UnityEngine;

public class UIAdviceView : UIBaseView
{
    new public const string VIEW_NAME = "UIAdviceView";

    [SerializeField]
    InputField inputField;

    public void OnClickCommit()
    {
        if (string.IsNullOrEmpty(inputField.text)) {
            return;
        }

        var Error = Singleton<AppCore.Controllers.PlayerController>.Instance.Complain(0, Models.ComplainReason.Advice, inputField.text);
        HintUtility.ShowHintAtErrorCode(Error);
        // The waiting indicator appears only when the request went out, and OnComplain hides it
        // again.
        if (Error == 0) {
            Waiting.Show();
        }
    }

    public void OnClickCancel()
    {
        inputField.text = null;
        Close();
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Singleton<AppCore.Controllers.PlayerController>.Instance.OnComplain += OnComplain;
    }

    protected override void DoCloseStart()
    {
        Singleton<AppCore.Controllers.PlayerController>.Instance.OnComplain -= OnComplain;
        base.DoCloseStart();
    }

    void OnComplain(AppCore.Controllers.PlayerController arg1, int Code, Models.ComplainReason reason, int targetId)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0) {
            inputField.text = string.Empty;
            Close();
            HintUtility.ShowHint(Language.ThankYouForReport);
        }
    }
}
