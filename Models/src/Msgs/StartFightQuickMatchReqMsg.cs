using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 开始快速匹配
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_StartFightQuickMatch)]
    [MessagePackObject()]
    public struct StartFightQuickMatchReqMsg
    {
        /// <summary>
        /// 随机关卡名
        /// </summary>
        [Key(0)]
        public string MapName;
    }
}
