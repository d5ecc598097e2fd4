using MessagePack;
using System;

namespace Models.Msgs
{
    /// <summary>
    /// 收到世界广播消息
    /// </summary>
    [Network.NetMessage(1168)]
    [MessagePackObject]
    public struct ReceiveWorldNotificationMsg
    {
        /// <summary>
        /// 世界广播类型
        /// </summary>
        [Key(0)]
        public WorldNotificationType Type { get; set; }
        /// <summary>
        /// 广播内容
        /// </summary>
        [Key(1)]
        public string Content { get; set; }
        /// <summary>
        /// 添加广播的时间
        /// </summary>
        [Key(2)]
        public DateTime AddTime { get; set; }
    }
}
