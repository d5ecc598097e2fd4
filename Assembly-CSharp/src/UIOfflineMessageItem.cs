/*
 * Renders one message-board entry and forwards like, pin-to-top and delete actions to
 * MessageBoard. The Waiting overlay is shown when a request returns code zero. Refresh must run
 * first, since the handlers read the board owner id and the item it stores.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Models;
using AppCore;

public class UIOfflineMessageItem : MonoBehaviour
{
    public static string RES_NAME = "Views/PlayerSpace/PFBOfflineMessageItem";
    public Text m_labName;
    public Text m_labDateTime;
    public HeadIcon m_HeadIcon;
    public SexToggle m_Sex;
    public Text m_labMessage;
    public MessageBoardItem m_Item;
    public Button m_btnDelete;
    public Button m_btnTop;
    public Text m_labLike;
    public Image m_imgTop;
    public Image m_imgLike;
    public Sprite[] m_sprLikes;

    private int m_UserId;

    public void OnClickLike()
    {
        // Passes the board owner's id stored in Refresh, together with the message id.
        int Error = MessageBoard.Instance.Like(m_UserId, m_Item.Id);
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            Waiting.Show();
        }
    }

    public void OnClickTop()
    {
        int Error = MessageBoard.Instance.MakeTop(m_Item.Id);
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            Waiting.Show();
        }
    }

    public void Refresh(int UserId, MessageBoardItem Item)
    {
        m_UserId = UserId;
        // The delete and top buttons appear only when the board belongs to the local player.
        bool show = PlayerManager.Instance.MyPlayer.UserId == UserId;
        Misc.SetActive(m_btnDelete.gameObject, show);
        Misc.SetActive(m_btnTop.gameObject, show);
        m_Item = Item;

        Misc.SetActive(m_imgTop.gameObject, m_Item.IsTop);

        m_labName.text = Item.NickName;
        // Converts the Unix timestamp to local time. The fields are not zero-padded, so a time of
        // 09:05:03 shows as 9:5:3.
        DateTime dt = UnixTimestamp.ToDateTime(Item.Timestamp).ToLocalTime();
        m_labDateTime.text = string.Format("{0}-{1}-{2} {3}:{4}:{5}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        m_HeadIcon.Refresh(Item.HeadIcon, Item.HeadFrame);
        m_Sex.Refresh(Item.Sex);
        m_labMessage.text = m_Item.Content;
        m_labLike.text = m_Item.LikeCount.ToString();
        // Index 0 of m_sprLikes is the liked sprite and index 1 the not-liked one, so the array
        // needs at least two entries.
        if (Item.HasLiked)
        {
            m_imgLike.sprite = m_sprLikes[0];
        }
        else
        {
            m_imgLike.sprite = m_sprLikes[1];
        }
    }

    public void OnClickHeadIcon()
    {
        UIPlayerInfoView view = UIViewManager.ShowView(UIPlayerInfoView.VIEW_NAME) as UIPlayerInfoView;
        // Opens the profile of the message's author, which can differ from the board owner id held
        // in m_UserId.
        view.Refresh(m_Item.UserId);
    }

    public void OnClickDelete()
    {
        ConfirmDialogView.Confirm(Language.ConfirmDelete, (ok) =>
        {
            if (ok == true)
            {
                int Error = MessageBoard.Instance.RemoveReceivedItem(m_Item.Id);
                HintUtility.ShowHintAtErrorCode(Error);
                if (Error == 0)
                {
                    Waiting.Show();
                }
            }
        });
    }
}
