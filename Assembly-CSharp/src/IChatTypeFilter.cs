/*
 * Declares a filter that receives chat messages for the ChatType given by Flag.
 */
using Models;
public interface IChatTypeFilter
{
    ChatType Flag { get; }
    void OnRecvMessage(ChatMessage message);
}
