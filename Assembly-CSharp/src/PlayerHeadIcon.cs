/*
 * Head icon that remembers a user id. When clicked and clickable, it opens the player space view
 * on the home tab for the local player, or the player info view for anyone else.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AppCore;
using Common;

public class PlayerHeadIcon : HeadIcon, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
{
    private bool canClick = true;

    public int UserId { get; private set; }

    public void SetPlayerHeadIcon(int userId, string headIcon, string headFrame, bool canClick = true)
    {
        this.canClick = canClick;
        UserId = userId;
        Refresh(headIcon, headFrame);
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (!canClick)
            return;
        if (UserId == PlayerManager.MyUserId)
        {
            var uiView = UIViewManager.ShowView("UIPlayerSpaceView", null, null, false) as UIPlayerSpaceView;
            uiView.CustomAction("togHome");
            uiView.QueryInfo(UserId);
        }
        else
            (UIViewManager.ShowView("UIPlayerInfoView", null, null, false)
                    as UIPlayerInfoView).Refresh(UserId);
    }

    /// <summary>
    /// These empty pointer-down and pointer-up handlers make this object take the press itself, so
    /// a parent's pointer-down handler does not receive it.
    /// </summary>
    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
    }


}
