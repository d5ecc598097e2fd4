/*
 * Declares the callback contract for voice-chat notifications as an abstract class with one
 * abstract event per outcome and a nested delegate type giving each event's arguments. The
 * outcomes include joining or quitting a room, role changes, record file upload, download and
 * playback, speech-to-text, translation, mute state, reports and room member info. A concrete
 * subclass must supply every event, and listeners subscribe to those events to receive results.
 * Most handlers take a GCloudVoiceCompleteCode first; MemberVoiceHandler, MuteSwitchResultHandler,
 * RoomMemberVoiceHandler and EventUpdateHandler do not.
 */
namespace gcloud_voice
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Each of the eighteen abstract events must be given by a subclass, either as a field-like
    /// event or with explicit add and remove accessors.
    /// </summary>
    public abstract class IGCloudVoiceNotify
    {
        public abstract event JoinRoomCompleteHandler OnJoinRoomComplete;

        public abstract event MemberVoiceHandler OnMemberVoice;

        public abstract event RoomMemberVoiceHandler OnRoomMemberVoice;

        public abstract event ChangeRoleCompleteHandler OnRoleChangeComplete;

        public abstract event StatusUpdateHandler OnStatusUpdate;

        public abstract event QuitRoomCompleteHandler OnQuitRoomComplete;

        public abstract event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;

        public abstract event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;

        public abstract event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;

        public abstract event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;

        public abstract event SpeechToTextHandler OnSpeechToText;

        public abstract event StreamSpeechToTextHandler OnStreamSpeechToText;

        public abstract event EventUpdateHandler OnEvent;

        public abstract event MuteSwitchResultHandler OnMuteSwitchState;

        public abstract event ReportPlayerHandler OnReportPlayer;

        public abstract event SaveRecFileIndexHandler OnSaveRecFileIndex;

        public abstract event RoomMemberChangedCompleteHandler OnRoomMemberInfo;

        public abstract event SpeechTranslateHandler OnSpeechTranslate;

        /// <summary>
        /// Protected, so only derived classes can call it; being abstract, the class can't be
        /// created directly in any case.
        /// </summary>
        protected IGCloudVoiceNotify()
        {
        }

        public delegate void ApplyMessageKeyCompleteHandler(GCloudVoiceCompleteCode code);

        public delegate void ChangeRoleCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID, int role);

        public delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);

        public delegate void EventUpdateHandler(GCloudVoiceEvent code, string info);

        public delegate void JoinRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);

        /// <summary>
        /// Unlike most handlers here, this one gets no completion code, only an int array and a
        /// separate count.
        /// </summary>
        public delegate void MemberVoiceHandler(int[] members, int count);

        public delegate void MuteSwitchResultHandler(int result);

        public delegate void PlayRecordFilCompleteHandler(GCloudVoiceCompleteCode code, string filepath);

        public delegate void QuitRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);

        public delegate void ReportPlayerHandler(GCloudVoiceCompleteCode nCode, string strInfo);

        public delegate void RoomMemberChangedCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memid, string openID);

        public delegate void RoomMemberVoiceHandler(string roomName, int member, int status);

        public delegate void SaveRecFileIndexHandler(GCloudVoiceCompleteCode code, string fileid, int fileindex);

        public delegate void SpeechToTextHandler(GCloudVoiceCompleteCode code, string fileID, string result);

        public delegate void SpeechTranslateHandler(GCloudVoiceCompleteCode nCode, string srcText, string targetText, string targetFileID, int srcFileDuration);

        public delegate void StatusUpdateHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);

        /// <summary>
        /// This is the only completion handler that also carries a separate int error next to its
        /// completion code.
        /// </summary>
        public delegate void StreamSpeechToTextHandler(GCloudVoiceCompleteCode code, int error, string result, string voicePath);

        public delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
    }
}
