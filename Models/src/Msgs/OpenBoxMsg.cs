/*
 * Request and reply for opening a box by id. The reply repeats BoxId and names the award define
 * and any fragment defines that came out of the box.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_OpenBox)]
    [MessagePackObject()]
    public struct OpenBoxReqMsg
    {
        [Key(0)]
        public long BoxId;
    }

    [NetMessage((ushort)MessageNumber.G2C_OpenBox)]
    [MessagePackObject()]
    public struct OpenBoxRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public long BoxId;

        [Key(2)]
        public string BoxAwardDefineName;

        [Key(3)]
        public List<string> FragmentDefineNames;
    }
}
