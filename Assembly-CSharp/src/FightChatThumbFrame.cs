/*
 * Shows the hint object only while the thumb message list reports that no message has been
 * received. It syncs when enabled and follows the list's change event until disabled; Init and
 * UnInit only pass through to the list.
 */
using AppCore.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class FightChatThumbFrame : MonoBehaviour
{
    [SerializeField] private ThumbChatMessageList messageList;
    [SerializeField] private GameObject hint;

    public void Init(IFightController ctrller)
    {
        messageList.Init();
    }
    public void UnInit(IFightController ctrller)
    {
        messageList.UnInit();
    }

    private void OnEnable()
    {
        ReceivedMsgChanged(messageList.ReceivedMsg);
        messageList.ReceivedMsgChanged += ReceivedMsgChanged;
    }

    private void OnDisable()
    {
        messageList.ReceivedMsgChanged -= ReceivedMsgChanged; 
    }

    private void ReceivedMsgChanged(bool receivedMsg)
    {
        hint.SetActive(!receivedMsg);
    }
}
