/*
 * Report of an operation, giving an OperationLogReason value and a free-text Remark string.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_ReportOperation)]
    [MessagePackObject()]
    public struct ReportOperationMsg
    {
        [Key(0)]
        public OperationLogReason Reason;

        [Key(1)]
        public string Remark;
    }
}
