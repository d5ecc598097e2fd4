/*
 * Request to use a bomb on a target cell, and its reply. The reply lists the ids of the destroyed
 * cells and repeats TargetCellId, so it can be matched to its request.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    /// <summary>
    /// 请求使用一个炸弹
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_UseBomb)]
    [MessagePackObject()]
    public struct PVEUseBombReqMsg
    {
        [Key(0)]
        public long TargetCellId;
    }

    /// <summary>
    /// 使用一个炸弹响应
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_UseBomb)]
    [MessagePackObject()]
    public struct PVEUseBombRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public List<long> DestroyedCellsId;

        [Key(2)]
        public long TargetCellId;
    }
}
