/*
 * Fills one chat message row with the sender's nickname, sex icon, head icon and message text.
 */
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChatMessageItem : BaseChatMessageItem
{
    [SerializeField]
    private PlayerHeadIcon playerHeadIcon;
    [SerializeField]
    private PlayerSexIcon sex;
    [SerializeField]
    private Text nickname;
    [SerializeField]
    private Text messsage;

    public override void RefreshMessage(ChatMessage msg)
    {
        nickname.text = msg.Sender.NickName;
        sex.Sex = msg.Sender.Sex;
        playerHeadIcon.SetPlayerHeadIcon(msg.Sender.UserId, msg.Sender.HeadIcon, msg.Sender.HeadFrame);
        // Spaces are swapped for non-breaking spaces so UI Text does not wrap lines at them.
        messsage.text = msg.Content.Replace(" ", "\u00A0");
    }
}
