/*
 * One reward cell: shows the named card through an embedded UICardItem with an "x" count read from
 * m_Count, which the owning view increments before each Refresh.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIFragmentAwardItem : MonoBehaviour
{
    public const string RES_NAME = "Views/Card/PFBFragmentAwardItem";
    public UICardItem m_CardItem;
    public Text m_labCount;
    public Image m_imgLock;

    public int m_Count;

    public void Refresh(string DefineName)
    {
        PropsCard Card;
        PlayerManager.Instance.MyPlayer.PropsCards.TryGetValue(DefineName, out Card);
        m_CardItem.Refresh(Card);
        m_labCount.text = $"x{m_Count}";
        // The lock is always hidden here, overriding the lock state the embedded card cell set.
        Misc.SetActive(m_imgLock.gameObject, false);
    }
}
