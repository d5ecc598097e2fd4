/*
 * Loads more message-board entries when clicked. For the local player's own id it fetches more of
 * their received items; for any other id it fetches more of that user's items. A zero error code
 * shows the Waiting overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Models;
using AppCore;

public class UIOffineMessageMore : MonoBehaviour
{
    public static string RES_NAME = "Views/PlayerSpace/PFBOfflineMoreItem";
    public int m_UserId;

    public void OnClickMore()
    {
        if (PlayerManager.Instance.MyPlayer.UserId == m_UserId)
        {
            int Error = MessageBoard.Instance.GetMoreReceivedItems();
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {
                Waiting.Show();
            }
        }
        else
        {
            int Error = MessageBoard.Instance.GetMoreOtherReceivedItems(m_UserId);
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {
                Waiting.Show();
            }
        }
    }
}
