/*
 * Advances a mission by reporting progress whenever the local player sends a world chat message.
 * Init wraps the mission record in a chat filter and registers it with the chat controller, and
 * UnInit unregisters that same filter, so the two must be called as a pair.
 */
using AppCore;
using Common;
using Models;

public class SendWorldChatMsgMission : IReportAddProgressMission
{
    private WorldChatFilter _chatFilter;

    public void Init(MissionRecord record)
    {
        _chatFilter = new WorldChatFilter(record);
        Singleton<ChatController>.Instance.RegisterChatTypeFilter(_chatFilter);
    }

    public void UnInit()
    {
        Singleton<ChatController>.Instance.UnregisterChatTypeFilter(_chatFilter);
    }

    private class WorldChatFilter : IChatTypeFilter
    {
        private readonly MissionRecord _record;
        private readonly int _myUserId;

        public ChatType Flag { get; } = ChatType.World;

        public WorldChatFilter(MissionRecord record)
        {
            _record = record;
            // The sender id is read once here; later messages are matched against this stored
            // value, not against whoever the current player is at that time.
            _myUserId = Singleton<PlayerManager>.Instance.MyPlayer.UserId;
        }

        public void OnRecvMessage(ChatMessage message)
        {
            // Progress is reported only while the mission is Unlocked.
            if (_record.State == MissionState.Unlocked && message.Sender.UserId == _myUserId)
            {
                int errorCode = Singleton<MissionManager>.Instance.ReportAddProgress(((Define)_record.Define).Name);
                if (errorCode != 0)
                {
                    HintUtility.ShowHintAtErrorCode(errorCode);
                }
            }
        }
    }
}
