/*
 * Sample message that adds Name at key 3, after the header's keys 0 to 2.
 */
using MessagePack;

[MessagePackObject]
public class MyMsg : BaseNetworkMsg
{
    [Key(3)]
    public string Name
    {
        get;
        set;
    }
}
