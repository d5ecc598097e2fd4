/*
 * Notification listing destroyed cell ids for one union, together with a reason code.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    /// <summary>
    /// 通知本关卡地块因钥匙消除此锁时被销毁
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyLineCellsDestroyed)]
    [MessagePackObject()]
    public struct NotifyLineCellsDestroyedMsg
    {
        public enum DestroyedReason
        {
            /// <summary>
            /// This is value 0 and the default for Reason, so a message built without setting
            /// Reason reports Undefined.
            /// </summary>
            Undefined,
            KeyDestroyLock
        }

        [Key(0)]
        public int Union;

        [Key(1)]
        public List<long> CellsId;

        [Key(2)]
        public DestroyedReason Reason;
    }
}
