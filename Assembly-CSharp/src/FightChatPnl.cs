/*
 * Runs the in-fight chat panel. Each received message is added to a scrolling history. A chosen
 * preset phrase or an emoji placeholder is sent through the fight chat channel, and the matching
 * popup toggle closes after sending. Init subscribes to the phrase selector, the emoji frame and
 * the channel, and hides both popups. UnInit turns off the three toggles, removes those
 * subscriptions and returns every history item to the pool. Several public methods are click or
 * tween callbacks that only flip toggles.
 */
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class FightChatPnl : MonoBehaviour
{
    /// <summary>
    /// Pool path of the history row prefab; the prefab must carry a Text component.
    /// </summary>
    [SerializeField]private string MsgItemResPath = "Views/Items/FightingChatMsgItem";
    [SerializeField] private ChatPhrasesSelector chatPhrasesSelector;
    [SerializeField] private EmojiPopupFrame emojiPopupFrame;
    [SerializeField] private ScrollRect msgScrollView;
    [SerializeField] private Toggle _emojiBtn;
    [SerializeField] private Toggle _histroyBtn;
    [SerializeField] private Toggle _chatPhraseBtn;
    [SerializeField] private FightChatThumbFrame _fightChatThumbFrame;
    

    public void Init(IFightController fightController)
    {
        chatPhrasesSelector.Init();
        chatPhrasesSelector.OnChatPhrasesChosen+= OnChatPhrasesChosen;
        emojiPopupFrame.SetItems();
        emojiPopupFrame.OnClickEvent+= EmojiOnClickEvent;
        Singleton<FightChatChannel>.Instance.OnRecvMessage += OnRecvChatMessage;
        emojiPopupFrame.gameObject.SetActive(false);
        chatPhrasesSelector.gameObject.SetActive(false);
        _fightChatThumbFrame.Init(fightController);
    }

    public void UnInit(IFightController fightController)
    {
        _fightChatThumbFrame.UnInit(fightController);
        _emojiBtn.isOn = false;
        _histroyBtn.isOn = false;
        _chatPhraseBtn.isOn = false;
        Singleton<FightChatChannel>.Instance.OnRecvMessage -= OnRecvChatMessage;
        emojiPopupFrame.OnClickEvent-=EmojiOnClickEvent;
        chatPhrasesSelector.OnChatPhrasesChosen -= OnChatPhrasesChosen;
        chatPhrasesSelector.UnInit();
        // 清空 msg
        while (msgScrollView.content.childCount>0)
        {
            // Takes child 0 on each pass, because detaching it lowers childCount until the content
            // is empty.
            var child = msgScrollView.content.GetChild(0);
            child.SetParent(null);
            GameObjectPool.Free(child.gameObject);
        }
    }
    
    public void OnClickHideChatPhrase()
    {
        _chatPhraseBtn.isOn = false;
    }

    public void OnClickHideChatHistoryList()
    {
        // The history button is shown again when the list closes; OnHistoryListOpenTweenEnd hides
        // it once the open tween finishes.
        _histroyBtn.gameObject.SetActive(true);
        _histroyBtn.isOn = false;
    }

    public void OnHistoryListOpenTweenEnd()
    {
        _histroyBtn.gameObject.SetActive(false);
    }

    public void OnClickHideEmojiPopup()
    {
        _emojiBtn.isOn = false;
    }

    void AddItem(string text)
    {
        GameObject item = GameObjectPool.Allocate(MsgItemResPath);
        item.transform.SetParent(msgScrollView.content);
        item.transform.localScale      = UnityEngine.Vector3.one;
        item.transform.localPosition   = UnityEngine.Vector3.zero;
        // Spaces become non-breaking spaces so the Text does not break lines at them.
        item.GetComponent<Text>().text = text.Replace(" ", "\u00A0");
        item.gameObject.SetActive(true);
        // Rebuilds the layout right away so the new row's size is counted before scrolling; a
        // normalized position of 0 is the bottom, where the newest message is.
        LayoutRebuilder.ForceRebuildLayoutImmediate(msgScrollView.content);
        msgScrollView.verticalNormalizedPosition = 0;
    }
    

    private void OnRecvChatMessage(ChatMessage message)
    {
        AddItem(string.Format("{0} : {1}", message.Sender.NickName, message.Content));
    }

    private void OnChatPhrasesChosen(string chatPhrase)
    {
        // The send result goes to the hint utility, and the phrase popup closes either way.
        HintUtility.ShowHintAtErrorCode(Singleton<FightChatChannel>.Instance.SendMessage(chatPhrase));
        _chatPhraseBtn.isOn = false;
    }

    private void EmojiOnClickEvent(EmojiItem emoji)
    {
        var placeholder = EmojiParse.GetPlaceholder(emoji.EmojiName);
        // An emoji with no placeholder sends nothing and leaves the popup open.
        if (placeholder != null)
        {
            // Sends the placeholder in brackets with a leading slash; for example, placeholder "x"
            // sends "[/x]".
            HintUtility.ShowHintAtErrorCode(Singleton<FightChatChannel>.Instance.SendMessage(string.Format("[/{0}]", placeholder)));
            _emojiBtn.isOn = false;
        }
    }
}
