using AppCore;

/// <summary>
/// Start-up operations reported through LiveController.ReportOperation (as int). They are the
/// telemetry codes of AppCore.LiveOperationReason under the names LiveStartup uses.
/// </summary>
public enum OperationType
{
    /// <summary>
    /// The live config arrived and start-up goes on (remarks: operator, mobile data, device).
    /// </summary>
    StartUp = LiveOperationReason.RequestLiveSuccess,

    /// <summary>
    /// Download speed of a resource file, at most every few seconds (remarks: operator, mobile
    /// data, file, KB/s).
    /// </summary>
    NetworkSpeed = LiveOperationReason.DownloadingResource,

    /// <summary>
    /// Every resource is loaded and the lobby is next.
    /// </summary>
    FinishInit = LiveOperationReason.DownloadResourceComplete,

    /// <summary>
    /// An error logged by the client (remarks: message, stack trace).
    /// </summary>
    ClientError = LiveOperationReason.LogError,

    /// <summary>
    /// An exception logged by the client (remarks: message, stack trace).
    /// </summary>
    ClientException = LiveOperationReason.LogException,
}
