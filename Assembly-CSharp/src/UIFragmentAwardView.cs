/*
 * Lists awarded fragments grouped by the card each one composes into. Opening shows the guide step
 * and closing hides it. RefreshView frees the old cells, then for each fragment reuses the cell
 * already showing that card or allocates a new one, and raises that cell's count by one.
 */
using Common;
using Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIFragmentAwardView : UIBaseView
{
    public const string VIEW_NAME = "UIFragmentAwardView";

    public GameObject m_ItemRoot;

    public GameObject m_guideStep;

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        m_guideStep.gameObject.SetActive(true);
    }

    protected override void DoCloseStart()
    {
        m_guideStep.gameObject.SetActive(false);
        base.DoCloseStart();
    }

    public void RefreshView(List<PropsCardFragmentDefine> Fragments)
    {
        while (m_ItemRoot.transform.childCount > 0)
        {
            // The count is reset before the cell goes back to the pool, because counts only grow
            // through ++ and a reused cell must start at zero.
            m_ItemRoot.transform.GetChild(0).GetComponent<UIFragmentAwardItem>().m_Count = 0;
            AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }

        for (int i = 0; i < Fragments.Count; i++)
        {
            // Example: fragments composing A, B, A give two cells, A x2 and B x1.
            var item = GetResultItem(Fragments[i].ComposedCard);
            if (item == null)
            {
                item = AppCore.Common.GameObjectPool.Allocate(UIFragmentAwardItem.RES_NAME).GetComponent<UIFragmentAwardItem>();
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_ItemRoot.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
            }
            item.m_Count++;
            item.Refresh(Fragments[i].ComposedCard);
        }

    }
    /// <summary>
    /// Linear search by the DefineName of the card each cell shows; returns null when no cell shows
    /// that card.
    /// </summary>
    private UIFragmentAwardItem GetResultItem(string Name)
    {
        for (int i = 0; i < m_ItemRoot.transform.childCount; i++)
        {
            var item = m_ItemRoot.transform.GetChild(i).GetComponent<UIFragmentAwardItem>();
            if(item.m_CardItem.m_Card.DefineName == Name)
            {
                return item;
            }
        }
        return null;
    }
}
