/*
 * Request and response for changing a head icon: the request carries the icon name, and the
 * response carries an error code.
 */
using MessagePack;
using Common;
using Network;

namespace Models.Msgs
{
    [NetMessage(NetMessages.ModifyHeadIconReq)]
    [MessagePackObject]
    public struct ModifyHeadIconReqMsg
    {
        [Key(0)]
        public string HeadIcon;
    }

    [NetMessage(NetMessages.ModifyHeadIconRsp)]
    [MessagePackObject]
    public struct ModifyHeadIconRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
