/*
 * Spectator chat list whose Init and UnInit hide the base methods and only call them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpectatorChatMsgList : RoomChatChannelMessagesList
{
    public new void Init()
    {
        base.Init();
    }
    
    public new void UnInit()
    {
        base.UnInit();
    }
}
