/*
 * Writes a localized status text for a player, where later checks override earlier ones.
 */
using UnityEngine;
using Models;
using UnityEngine.UI;

public class PlayerOnlineState : MonoBehaviour
{

    public Text m_labText;

    public void Refresh(PlayerInfo PI)
    {
        if (PI.IsOnline)
        {
            m_labText.text = Language.Online;
            if (PI.InRoom)
            {
                m_labText.text = Language.InRoom;
            }

            // This is checked after InRoom, so a player who is both in a room and fighting shows
            // Gaming.
            if (PI.IsFighting)
            {
                m_labText.text = Language.Gaming;
            }
        }
        else
        {
            m_labText.text = Language.Offline;
        }

    }
}
