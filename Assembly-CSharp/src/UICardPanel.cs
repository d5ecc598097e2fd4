/*
 * Builds and maintains the grid of the player's props cards together with the carry bag beside it.
 * GetCardList rents a pooled list, fills it with the player's cards and sorts it. RefreshView
 * frees the existing cells to GameObjectPool, allocates one UICardItem per card and returns the
 * list. Init subscribes to card-manager and player-card events, each of which triggers a full
 * RefreshView; Clear removes the same handlers, so the two are called as a pair.
 */
using System.Collections.Generic;
using Models;
using Common;
using UnityEngine.UI;
using UnityEngine;
using AppCore.Common;
using AppCore;

public class UICardPanel : MonoBehaviour
{
    public UICardCarryBag m_CarryBag;

    public GameObject m_HaveItemRoot;
    /// <summary>
    /// The caller owns the returned list and hands it back to ListPool, as RefreshView and
    /// UICardInfoView do.
    /// </summary>
    public static List<PropsCard> GetCardList()
    {
        List<PropsCard> List = ListPool<PropsCard>.Instance.Rent();
        foreach (var item in PlayerManager.Instance.MyPlayer.PropsCards)
        {
            List.Add(item.Value);
        }
        // Owned cards come first and are ordered among themselves by SortCard. Among unowned
        // cards, those that CanUp come first, and ties go to SortCard. Example: owned x and
        // unowned y gives -1, so x goes first; unowned x that can upgrade and y that cannot also
        // gives -1.
        List.Sort((x, y) =>
        {
            int iret = 0;
            if (x.IsOwned && y.IsOwned)
            {
                iret = SortCard(x, y);
            }
            else
            {
                if (x.IsOwned)
                {
                    iret = -1;
                }
                if (y.IsOwned)
                {
                    iret = 1;
                }
                if (!x.IsOwned && !y.IsOwned)
                {
                    if (UICardItem.CanUp(x) && UICardItem.CanUp(y))
                    {
                        iret = SortCard(x, y);
                    }
                    else
                    {
                        if (UICardItem.CanUp(x))
                        {
                            iret = -1;
                        }
                        if (UICardItem.CanUp(y))
                        {
                            iret = 1;
                        }

                        if (!UICardItem.CanUp(x) && !UICardItem.CanUp(y))
                        {
                            iret = SortCard(x, y);
                        }
                    }
                }
            }
            return iret;
        });
        return List;
    }

    public void Init()
    {
        PropsCardManager.Instance.OnUpLevel += OnUpLevel;
        PropsCardManager.Instance.OnWear += OnWear;
        PropsCardManager.Instance.OnUnwear += OnUnwear;
        PropsCardManager.Instance.OnSetCurrentSuitIndex += OnSetCurrentSuitIndex;
        PlayerManager.Instance.MyPlayer.PropsCards.OnItemChanged += OnItemChanged;
        m_CarryBag.Init();
    }
    public void Clear()
    {
        PropsCardManager.Instance.OnUpLevel -= OnUpLevel;
        PropsCardManager.Instance.OnWear -= OnWear;
        PropsCardManager.Instance.OnUnwear -= OnUnwear;
        PropsCardManager.Instance.OnSetCurrentSuitIndex -= OnSetCurrentSuitIndex;
        PlayerManager.Instance.MyPlayer.PropsCards.OnItemChanged -= OnItemChanged;
        m_CarryBag.Clear();
    }

    /// <summary>
    /// Redraws only after a successful suit change, since the worn markers depend on the current
    /// suit.
    /// </summary>
    private void OnSetCurrentSuitIndex(PropsCardManager arg1, int Error)
    {
        if (Error == (int)ErrorCode.Success)
        {
            RefreshView();
        }
    }

    void OnItemChanged(IStrKeySyncDictionary arg1, object arg2)
    {
        RefreshView();
    }
    void OnWear(PropsCardManager arg1, int arg2)
    {
        RefreshView();
    }
    void OnUnwear(PropsCardManager arg1, int arg2)
    {
        RefreshView();
    }
    void OnUpLevel(PropsCardManager arg1, int arg2, PropsCardDefine arg3)
    {
        RefreshView();
    }


    public void RefreshView()
    {
        // Always frees child 0; the loop ends only because Free takes the object out of
        // m_HaveItemRoot, which lowers childCount.
        while (m_HaveItemRoot.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(m_HaveItemRoot.transform.GetChild(0).gameObject);
        }
        var List = GetCardList();

        for (int i = 0; i < List.Count; i++)
        {
            var item = AppCore.Common.GameObjectPool.Allocate(UICardItem.RES_NAME).GetComponent<UICardItem>();
            item.gameObject.SetActive(true);
            item.Refresh(List[i]);
            // SetParent keeps the world transform, so local scale and position are reset
            // afterwards to sit correctly in the grid.
            item.transform.SetParent(m_HaveItemRoot.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }
        ListPool<PropsCard>.Instance.Return(List);
        m_CarryBag.Refresh(null);
    }

    /// <summary>
    /// Higher Type first, then higher Level, because y is compared to x. Example: types 2 and 1 put
    /// type 2 first; with equal types, levels 3 and 1 put level 3 first.
    /// </summary>
    public static int SortCard(PropsCard x, PropsCard y)
    {
        var iret = y.Define.Type.CompareTo(x.Define.Type);
        if (iret == 0)
        {
            iret = y.Level.CompareTo(x.Level);
        }
        return iret;
    }


}
