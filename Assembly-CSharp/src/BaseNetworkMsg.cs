/*
 * Shared MessagePack message header on keys 0 to 2, so subclasses number their own fields from 3.
 */
using MessagePack;

public abstract class BaseNetworkMsg : INetworkMsg
{
    [Key(0)]
    public int MsgId
    {
        get;
        set;
    }

    [Key(1)]
    public int ErrorCode
    {
        get;
        set;
    }

    [Key(2)]
    public string ErrorText
    {
        get;
        set;
    }
}
