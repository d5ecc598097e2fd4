/*
 * Picks a status sprite for a player: index 0 when online, 2 when in a room or fighting, and 1
 * when offline.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public class PlayerOnlineIcon : MonoBehaviour
{
    public Sprite[] m_Sprites;
    public Image m_imgIcon;

    public void Refresh(PlayerInfo PI)
    {
        if (PI.IsOnline)
        {
            m_imgIcon.sprite = m_Sprites[0];
            // Being in a room or fighting overrides the plain online sprite.
            if (PI.InRoom || PI.IsFighting)
            {
                m_imgIcon.sprite = m_Sprites[2];
            }
        }
        else {
            m_imgIcon.sprite = m_Sprites[1];
        }
    }
}
