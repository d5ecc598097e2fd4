/*
 * Mirrors voice service enums as plain integers: recognition language, completion codes reported
 * per operation, and audio device connection state.
 */
namespace gcloud_voice
{
    public enum GCloudLanguage
    {
        Chinese = 0,
        Korean = 1,
        English = 2,
        Japanese = 3,
    }

    /// <summary>
    /// Completion codes start at 1, so 0 matches no named value; most operations have a success
    /// code followed by timeout and error codes, for example joining a room uses 1 to 4 and message
    /// key application uses 7 to 10.
    /// </summary>
    public enum GCloudVoiceCompleteCode
    {
        GV_ON_JOINROOM_SUCC = 1,
        GV_ON_JOINROOM_TIMEOUT = 2,
        GV_ON_JOINROOM_SVR_ERR = 3,
        GV_ON_JOINROOM_UNKNOWN = 4,
        GV_ON_NET_ERR = 5,
        GV_ON_QUITROOM_SUCC = 6,
        GV_ON_MESSAGE_KEY_APPLIED_SUCC = 7,
        GV_ON_MESSAGE_KEY_APPLIED_TIMEOUT = 8,
        GV_ON_MESSAGE_KEY_APPLIED_SVR_ERR = 9,
        GV_ON_MESSAGE_KEY_APPLIED_UNKNOWN = 10,
        GV_ON_UPLOAD_RECORD_DONE = 11,
        GV_ON_UPLOAD_RECORD_ERROR = 12,
        GV_ON_DOWNLOAD_RECORD_DONE = 13,
        GV_ON_DOWNLOAD_RECORD_ERROR = 14,
        GV_ON_STT_SUCC = 15,
        GV_ON_STT_TIMEOUT = 16,
        GV_ON_STT_APIERR = 17,
        GV_ON_RSTT_SUCC = 18,
        GV_ON_RSTT_TIMEOUT = 19,
        GV_ON_RSTT_APIERR = 20,
        GV_ON_PLAYFILE_DONE = 21,
        GV_ON_ROOM_OFFLINE = 22,
        GV_ON_UNKNOWN = 23,
        GV_ON_ROLE_SUCC = 24,
        GV_ON_ROLE_TIMEOUT = 25,
        GV_ON_ROLE_MAX_AHCHOR = 26,
        GV_ON_ROLE_NO_CHANGE = 27,
        GV_ON_ROLE_SVR_ERROR = 28,
        /// <summary>
        /// The two retry codes sit at 29 and 30, after the role codes, not beside the operations
        /// they relate to.
        /// </summary>
        GV_ON_RSTT_RETRY = 29,
        GV_ON_JOINROOM_RETRY_FAIL = 30,
        GV_ON_REPORT_SUCC = 31,
        GV_ON_DATA_ERROR = 32,
        GV_ON_PUNISHED = 33,
        GV_ON_NOT_PUNISHED = 34,
        GV_ON_SAVEDATA_SUCC = 35,
        GV_ON_ROOM_MEMBER_INROOM = 36,
        GV_ON_ROOM_MEMBER_OUTROOM = 37,
        GV_ON_UPLOAD_REPORT_INFO_ERROR = 38,
        GV_ON_UPLOAD_REPORT_INFO_TIMEOUT = 39,
        GV_ON_ST_SUCC = 40,
        GV_ON_ST_HTTP_ERROR = 41,
        GV_ON_ST_SERVER_ERROR = 42,
        GV_ON_ST_INVALID_JSON = 43,
    }

    /// <summary>
    /// Device state 0 means nothing is connected; 1 and 2 name wired headset and Bluetooth
    /// connections.
    /// </summary>
    public enum GCloudVoiceDeviceState
    {
        AUDIO_DEVICE_UNCONNECTED = 0,
        AUDIO_DEVICE_WIREDHEADSET_CONNECTED = 1,
        AUDIO_DEVICE_BULETOOTH_CONNECTED = 2,
    }
}
