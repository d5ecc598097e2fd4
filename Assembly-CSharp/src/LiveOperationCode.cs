using AppCore;

/// <summary>
/// Resource-loader operations reported through LiveController.ReportOperation (as int); the codes
/// are those of AppCore.LiveOperationReason.
/// </summary>
public enum LiveOperationCode
{
    /// <summary>
    /// The resource manifest download starts (remarks: operator, mobile data).
    /// </summary>
    LogReportSpeedStartMainfil = LiveOperationReason.StartDownloadResource,
}
