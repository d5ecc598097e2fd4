/// <summary>
/// Declares a network message carrying a settable integer message id.
/// </summary>
public interface INetworkMsg
{
    int MsgId { get; set; }
}
