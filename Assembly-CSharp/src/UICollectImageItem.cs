/*
 * Shows one collectible chapter element, chosen by m_DefineName. Refresh loads its define and
 * shows the icon if the player owns the element, or the text on how to obtain it if not. Clicking
 * an owned element shows the define's description in a bubble.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UICollectImageItem : MonoBehaviour
{
    public string m_DefineName;
    public Image m_imgIcon;
    public Text m_labGetWay;
    private ChapterElementDefine m_Define;
    private ChapterElement m_Element;

    public void OnClick()
    {
        // m_Element is set only by Refresh's TryGetValue, which leaves it null when the player
        // lacks the element, so those clicks do nothing.
        if (m_Element != null)
        {
            UIBubbleHintView.ShowBubbleHint(gameObject.GetComponent<RectTransform>(), m_Define.Description, 0);
        }
    }
    public void Refresh()
    {
        m_Define = DefineManager.Instance.GetDefine<ChapterElementDefine>(m_DefineName);
        m_labGetWay.text = m_Define.ObtainingDescription;
        var bPlayerHas = PlayerManager.Instance.MyPlayer.ChapterElements.TryGetValue(m_DefineName, out m_Element);
        Misc.SetActive(m_imgIcon.gameObject, bPlayerHas);
        Misc.SetActive(m_labGetWay.gameObject, !bPlayerHas);
    }
}
