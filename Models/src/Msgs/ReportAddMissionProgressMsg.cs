/*
 * Request reporting progress on the mission named by DefineName. The reply carries an error code
 * and repeats DefineName to tie it to its request.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_ReportAddMissionProgress)]
    [MessagePackObject()]
    public struct ReportAddMissionProgressReqMsg
    {
        [Key(0)]
        public string DefineName;
    }

    [NetMessage((ushort)MessageNumber.G2C_ReportAddMissionProgress)]
    [MessagePackObject()]
    public struct ReportAddMissionProgressRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string DefineName;
    }
}
