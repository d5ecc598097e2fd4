/*
 * MessagePack record of one chat line: sender id, sex, nickname, text.
 */
using MessagePack;
using Models;

[MessagePackObject]
public class MsgItem
{
    [Key(0)]
    public int UserId;

    [Key(1)]
    public Sex Sex;

    [Key(2)]
    public string Nickname;

    [Key(3)]
    public string Text;
}
