/*
 * Shows one division tier of the player's growth track: whether the tier is reached (mask or
 * light), which level toggles are filled, and where the highlight effect sits. Refresh must run
 * first, since it stores the tier index and player division item that Update then reads every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Models;
using AppCore;

public class UIGrowDivisionItem : MonoBehaviour
{
    public Image m_imgMask;
    public GameObject m_light;
    public Toggle[] m_togLevels;
    public GameObject m_Effect;
    /// <summary>
    /// -1 means Refresh has not run yet, so Update does nothing.
    /// </summary>
    private int m_Index = -1;

    private DivisionItem m_Item;

    public void Refresh(int Index)
    {
        m_Index = Index;
        m_Item = Singleton<DivisionManager>.Instance.GetItem(Singleton<PlayerManager>.Instance.MyPlayer.DivisionExp);
        // A tier counts as reached when its index is at or below the player's current division.
        bool bActive = Index <= m_Item.Division;
        m_imgMask.gameObject.SetActive(!bActive);
        Misc.SetActive(m_light, bActive);
        if (bActive)
        {
            for (int i = 0; i < m_togLevels.Length; i++)
            {
                var bAct = (m_Item.DivisionLevel == i && Index == m_Item.Division);
                // Example with Division 2 and DivisionLevel 1: tier 1 fills every toggle, tier 2
                // fills toggles 0 and 1, and tier 3 is masked with all toggles off.
                if (Index < m_Item.Division)
                    m_togLevels[i].isOn = true;
                else if (Index == m_Item.Division)
                    m_togLevels[i].isOn = i <= m_Item.DivisionLevel;
                else
                    m_togLevels[i].isOn = false;
                if (bAct)
                {
                    m_Effect.transform.position = m_togLevels[i].gameObject.transform.position;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_togLevels.Length; i++)
            {
                m_togLevels[i].isOn = false;
            }
        }
    }

    private void Update()
    {
        if (m_Index < 0)
            return;

        for (int i = 0; i < m_togLevels.Length; i++)
        {
            if (m_Item.DivisionLevel == i && m_Index == m_Item.Division)
            {
                var pos = m_togLevels[i].gameObject.transform.position;
                // The effect keeps its own height and only follows the current level toggle's x
                // and z.
                pos.y = m_Effect.transform.position.y;
                m_Effect.transform.position = new Vector3(pos.x, pos.y, pos.z);
            }
        }
    }
}
