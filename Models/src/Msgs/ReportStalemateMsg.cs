using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 报告已催场
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_ReportStalemate)]
    [MessagePackObject()]
    public struct ReportStalemateMsg
    {
        /// <summary>
        /// 所属联盟
        /// </summary>
        [Key(0)]
        public int Union;
    }
}
