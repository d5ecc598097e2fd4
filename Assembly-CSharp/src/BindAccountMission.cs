/*
 * Reports one unit of progress for an account-binding mission once the account is no longer a
 * guest. If the login is already not a guest when Init runs, progress is reported at once;
 * otherwise a successful bind event triggers it. Third-party logins listen to the platform's bind
 * event and other logins to the auth controller's mobile-bind event, and UnInit must be called to
 * detach the handler Init attached.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;

public class BindAccountMission : IReportAddProgressMission
{
    private MissionRecord _record;

    public void Init(MissionRecord record)
    {
        _record = record;
        IPlatform curPlatform = PlatformManager.Instance.CurrentPlatform;
        bool isGuest = true;
        if (curPlatform.IsThirdLogin)
        {
            isGuest = curPlatform.IsThirdGuest;
            curPlatform.OnBindThird += OnBindThird;
        }
        else
        {
            isGuest = AuthController.Instance.IsGuest;
            AuthController.Instance.OnBindMobile += OnBindMobile;
        }

        if (!isGuest)
        {
            ReportAddProgress();
        }
    }

    public void UnInit()
    {
        IPlatform curPlatform = PlatformManager.Instance.CurrentPlatform;
        if (curPlatform.IsThirdLogin)
        {
            curPlatform.OnBindThird -= OnBindThird;
        }
        else
        {
            AuthController.Instance.OnBindMobile -= OnBindMobile;
        }
    }

    private void OnBindMobile(AuthController arg1, int code)
    {
        // A code of 0 counts as a successful bind; any other code is ignored and no progress is
        // sent.
        if (code == 0)
        {
            ReportAddProgress();
        }
    }

    private void OnBindThird(IPlatform platform, int code)
    {
        if (code == 0)
        {
            ReportAddProgress();
        }
    }

    private void ReportAddProgress()
    {
        int error = MissionManager.Instance.ReportAddProgress(_record.Define.Name);
        if (error != 0)
        {
            HintUtility.ShowHintAtErrorCode(error);
        }
    }
}
