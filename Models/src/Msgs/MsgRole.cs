/*
 * Request and response for creating a role from a nickname; the response carries an error code and
 * a Player.
 */
using MessagePack;
using Common;
using Network;

namespace Models.Msgs
{
    [NetMessage(NetMessages.CreateRoleReq)]
    [MessagePackObject]
    public struct CreateRoleReqMsg
    {
        [Key(0)]
        public string NickName;
    }

    [NetMessage(NetMessages.CreateRoleRsp)]
    [MessagePackObject]
    public struct CreateRoleRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public Player Player;
    }
}
