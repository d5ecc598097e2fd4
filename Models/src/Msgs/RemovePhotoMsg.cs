/*
 * Request removing the photo with a long PhotoId. The reply carries an error code and repeats
 * PhotoId, so it can be matched to its request.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RemovePhoto)]
    [MessagePackObject()]
    public struct RemovePhotoReqMsg
    {
        [Key(0)]
        public long PhotoId;
    }

    [NetMessage((ushort)MessageNumber.G2C_RemovePhoto)]
    [MessagePackObject()]
    public struct RemovePhotoRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public long PhotoId;
    }
}
