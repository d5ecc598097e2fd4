/*
 * Shows a user's received offline messages as pooled rows under m_ItemRoot, for either the
 * player's own board or someone else's, and passes send and delete-all requests to the
 * MessageBoard singleton. Init subscribes to the board's result events. Clear removes those
 * subscriptions, resets m_UserId to -1 and frees the rows, so each Init should be paired with a
 * Clear. Each request that returns code 0 shows the Waiting overlay. The matching event handler
 * hides it, shows the hint for the result code and, on success, rebuilds the list through Refresh
 * with the stored m_UserId.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Network;

using Common;
using Models;
using AppCore;

public class UIOfflineMessagePage : MonoBehaviour
{
    public GameObject m_ItemRoot;
    public Scrollbar m_Slider;
    public Button m_btnDeleteAll;
    public UIOfflineMessageHint m_OfflineMessageHint;
    public InputField m_edtText;
    public Button m_btnSend;
    public ScrollRect m_SR;

    /// <summary>
    /// User whose board is shown. Refresh sets it and Clear resets it to -1, which makes the
    /// handlers guarded by m_UserId &gt; 0 skip their rebuild.
    /// </summary>
    private int m_UserId;

    public void Init()
    {
        Singleton<MessageBoard>.Instance.OnRemoveReceivedItem += OnRemoveReceivedItem;
        Singleton<MessageBoard>.Instance.OnClearReceivedItems += OnClearReceivedItems;
        Singleton<MessageBoard>.Instance.OnGetMoreReceivedItems += OnGetMoreReceivedItems;

        Singleton<MessageBoard>.Instance.OnGetLatestReceivedItems += OnGetLatestReceivedItems;
        Singleton<MessageBoard>.Instance.OnGetMoreOtherReceivedItems += OnGetMoreOtherReceivedItems;
        Singleton<MessageBoard>.Instance.OnSend += OnSend;
        Singleton<MessageBoard>.Instance.OnLike += OnLike;
        Singleton<MessageBoard>.Instance.OnMakeTop += OnMakeTop;
    }

    public void Clear()
    {
        Singleton<MessageBoard>.Instance.OnRemoveReceivedItem -= OnRemoveReceivedItem;
        Singleton<MessageBoard>.Instance.OnClearReceivedItems -= OnClearReceivedItems;
        Singleton<MessageBoard>.Instance.OnGetMoreReceivedItems -= OnGetMoreReceivedItems;

        Singleton<MessageBoard>.Instance.OnGetLatestReceivedItems -= OnGetLatestReceivedItems;
        Singleton<MessageBoard>.Instance.OnGetMoreOtherReceivedItems -= OnGetMoreOtherReceivedItems;
        Singleton<MessageBoard>.Instance.OnSend -= OnSend;
        Singleton<MessageBoard>.Instance.OnLike -= OnLike;
        Singleton<MessageBoard>.Instance.OnMakeTop -= OnMakeTop;
        m_UserId = -1;
        ClearItems();
    }

    private void OnMakeTop(MessageBoard arg1, int Code, long arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            Refresh(m_UserId);
        }
    }

    private void OnLike(MessageBoard arg1, int Code, int arg3, long arg4)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            Refresh(m_UserId);
        }
    }

    /// <summary>
    /// After a successful send the input is emptied and the shown board is fetched again: the
    /// latest items for the player's own board, or more of the other user's items otherwise. The
    /// Waiting overlay is shown again only if that fetch is accepted, and the fetch's completion
    /// handler does the rebuild.
    /// </summary>
    private void OnSend(MessageBoard arg1, int Code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            m_edtText.text = "";

            var Error = 0;
            if (PlayerManager.MyUserId == m_UserId)
            {
                Error = Singleton<MessageBoard>.Instance.GetLatestReceivedItems();
            }
            else
            {
                Error = Singleton<MessageBoard>.Instance.GetMoreOtherReceivedItems(m_UserId);
            }
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {
                Waiting.Show();
            }
        }
    }

    private void OnGetMoreOtherReceivedItems(MessageBoard arg1, int Error, int Count)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        // Rebuilds only when at least one item arrived and a board is still shown. An empty fetch
        // leaves the rows as they are.
        if (Error == 0 && Count > 0 && m_UserId > 0)
        {
            Refresh(m_UserId);
        }
    }

    private void OnGetLatestReceivedItems(MessageBoard arg1, int Error, int Count)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0 && Count > 0 && m_UserId > 0)
        {
            Singleton<MessageBoard>.Instance.ReadLatestReceivedItems();
            Refresh(m_UserId);
        }
    }

    private void OnGetMoreReceivedItems(MessageBoard arg1, int Error, int Count)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0 && Count > 0 && m_UserId > 0)
        {
            Refresh(m_UserId);
        }
    }

    private void OnClearReceivedItems(MessageBoard Board, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            if (m_UserId > 0)
            {
                Refresh(m_UserId);
            }
        }
    }

    private void OnRemoveReceivedItem(MessageBoard arg1, int Error, long id)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            // Removes just the matching row instead of rebuilding. The first row whose item Id
            // equals id is freed and the scan stops. Children without a UIOfflineMessageItem
            // component are skipped, and if no row matches, nothing changes.
            for (int i = 0; i < m_ItemRoot.transform.childCount; i++)
            {
                var item = m_ItemRoot.transform.GetChild(i).GetComponent<UIOfflineMessageItem>();
                if (item != null)
                {
                    
                    if (item.m_Item.Id == id)
                    {
                        AppCore.Common.GameObjectPool.Free(item.gameObject);
                        break;
                    }
                }
            }
        }
    }

    public void OnClickDeleteAll()
    {
        // The clear request goes out only after the player confirms. A declined dialog does
        // nothing.
        ConfirmDialogView.Confirm(Language.ConfirmDelete, (bOK) =>
        {
            if (bOK)
            {
                var Error = Singleton<MessageBoard>.Instance.ClearReceivedItems();
                HintUtility.ShowHintAtErrorCode(Error);
                if (Error == 0)
                {
                    Waiting.Show();
                }
            }
        });
    }

    public void OnClickSend()
    {
        if (!string.IsNullOrEmpty(m_edtText.text))
        {
            var Data = m_edtText.text;
            // Send receives the text by reference and may replace it, so the field is set to the
            // returned Data. A successful OnSend clears the field later.
            var Error = Singleton<MessageBoard>.Instance.Send(m_UserId, ref Data);
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {
                m_edtText.text = Data;
                Waiting.Show();
            }
        }
    }

    public void ClearItems()
    {
        // Always frees child 0 and loops on childCount, so the loop ends only because
        // GameObjectPool.Free takes the freed object out from under m_ItemRoot.
        while (m_ItemRoot.transform.childCount > 0)
        {
            var obj = m_ItemRoot.transform.GetChild(0).GetComponent<UIOfflineMessageItem>();
            AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the whole list for UserId. It frees the old rows, then uses ReceivedItems when
    /// UserId is the player's own id and OtherReceivedItems otherwise. The hint and the delete-all
    /// button are shown only for the own board. Rows are added in list order, so a list of three
    /// items yields three item rows followed by the "more" row.
    /// </summary>
    public void Refresh(int UserId)
    {
        ClearItems();
        m_UserId = UserId;
        var IsMyShow = Singleton<PlayerManager>.Instance.MyPlayer.UserId == UserId;
        Misc.SetActive(m_OfflineMessageHint.gameObject, IsMyShow);
        Misc.SetActive(m_btnDeleteAll.gameObject, IsMyShow);

        if (IsMyShow)
        {
            for (int i = 0; i < Singleton<MessageBoard>.Instance.ReceivedItems.Count; i++)
            {
                // Allocated without a parent and reparented afterwards. Scale and local position
                // are reset because SetParent keeps the world transform, which would leave the row
                // scaled or offset relative to m_ItemRoot.
                var item = AppCore.Common.GameObjectPool.Allocate(UIOfflineMessageItem.RES_NAME, null, true).GetComponent<UIOfflineMessageItem>();
                item.gameObject.SetActive(true);
                item.Refresh(m_UserId, Singleton<MessageBoard>.Instance.ReceivedItems[i]);
                item.transform.SetParent(m_ItemRoot.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            for (int i = 0; i < Singleton<MessageBoard>.Instance.OtherReceivedItems.Count; i++)
            {
                var item = AppCore.Common.GameObjectPool.Allocate(UIOfflineMessageItem.RES_NAME, null, true).GetComponent<UIOfflineMessageItem>();
                item.gameObject.SetActive(true);
                item.Refresh(m_UserId, Singleton<MessageBoard>.Instance.OtherReceivedItems[i]);
                item.transform.SetParent(m_ItemRoot.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
            }
        }
        // The "more" row follows the oldest message and asks for the ones below it.
        var more = AppCore.Common.GameObjectPool.Allocate(UIOffineMessageMore.RES_NAME, null, true).GetComponent<UIOffineMessageMore>();
        more.gameObject.SetActive(true);
        more.m_UserId = m_UserId;
        more.transform.SetParent(m_ItemRoot.transform);
        more.transform.localScale = Vector3.one;
        more.transform.localPosition = Vector3.zero;
        // Scrolling is deferred by 0.1 seconds, giving the layout of the newly added rows time to
        // update before the scrollbar value is set.
        Invoke(nameof(ScrollBottom), 0.1f);
    }

    private void ScrollBottom()
    {
        // Moves the vertical scrollbar to the 1 end of its 0 to 1 range.
        m_SR.verticalScrollbar.value = 1;
    }
}
