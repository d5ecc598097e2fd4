/*
 * Describes moving a room member from one slot to another. Each slot is given as a team index plus
 * a member index within that team. Whether these indexes start at zero is not fixed here.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyMoveToRoomMember)]
    [MessagePackObject()]
    public struct NotifyMoveToRoomMemberMsg
    {
        /// <summary>
        /// 从队伍的索引
        /// </summary>
        [Key(0)]
        public int FromTeamIndex;

        /// <summary>
        /// 从成员的索引
        /// </summary>
        [Key(1)]
        public int FromMemberIndex;

        /// <summary>
        /// 到队伍的索引
        /// </summary>
        [Key(2)]
        public int ToTeamIndex;

        /// <summary>
        /// 到成员的索引
        /// </summary>
        [Key(3)]
        public int ToMemberIndex;
    }
}
