/*
 * Progress points, from logo screen to entering the game, passed to IPlatform.ReportOperation.
 */
namespace AppCore
{
    public enum PlatformReportOperationReason
    {
        LogoUI,
        StartLoading,
        FinishLoading,
        StartGuide,
        FinishGuide,
        CreateRoleUI,
        ClickCreateRole,
        EnterGame,
    }
}
