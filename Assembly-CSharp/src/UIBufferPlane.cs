/*
 * Keeps a row of buff icons in step with the local player's buff dictionary. Init subscribes to
 * the dictionary's add, remove and item-changed events and builds the row once. Each of those
 * events then rebuilds the whole row: every child goes back to the pool, and a fresh UIBufferItem
 * is allocated for each buff that has not expired. Between rebuilds, Update frees icons whose buff
 * expires. Clear undoes Init's subscriptions and should run while the same player is still
 * current.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////
// class UIBufferPlane
//
// Buffer Plane

public class UIBufferPlane : MonoBehaviour
{
    public GameObject m_ItemRoot;

    public void Init()
    {
        StrKeySyncDictionary<Models.Buff> Buffs = PlayerManager.Instance.MyPlayer.Buffs;
        Buffs.OnAdd += OnAdd;
        Buffs.OnRemove += OnRemove;
        Buffs.OnItemChanged += OnItemChange;

        Refresh();
    }

    public void Clear()
    {
        var player = PlayerManager.Instance.MyPlayer;
        // With no player, Clear returns at once and no handler is unhooked.
        if(player == null)
        {
            return;
        }

        StrKeySyncDictionary<Models.Buff> Buffs = PlayerManager.Instance.MyPlayer.Buffs;
        Buffs.OnAdd -= OnAdd;
        Buffs.OnRemove -= OnRemove;
        Buffs.OnItemChanged -= OnItemChange;
    }

    private void OnAdd(IStrKeySyncDictionary arg1, string arg2, object arg3)
    {
        Refresh();
    }

    private void OnRemove(IStrKeySyncDictionary arg1, string arg2, object arg3)
    {
        Refresh();
    }

    private void OnItemChange(IStrKeySyncDictionary arg1, object arg2)
    {
        Refresh();
    }

    void Update()
    {
        // Counts down from the last child, so a child that leaves the parent when freed does not
        // shift the indexes still to be visited.
        for(int Index = m_ItemRoot.transform.childCount - 1; Index >= 0; Index--)
        {
            UIBufferItem Item = m_ItemRoot.transform.GetChild(Index).GetComponent<UIBufferItem>();
            if (Item.m_Buff.IsExpired)
            {
                AppCore.Common.GameObjectPool.Free(Item.gameObject);
            }
        }
    }

    private void Refresh()
    {
        // Always frees child 0, so this loop ends only because freeing takes the child out of
        // m_ItemRoot.
        while(m_ItemRoot.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }

        foreach (KeyValuePair<string, Models.Buff> Pair in PlayerManager.Instance.MyPlayer.Buffs)
        {
            if (!Pair.Value.IsExpired)
            {
                GameObject Obj = AppCore.Common.GameObjectPool.Allocate(UIBufferItem.RES_NAME);
                Obj.SetActive(true);
                UIBufferItem Item = Obj.GetComponent<UIBufferItem>();
                Item.Refresh(Pair.Value);
                // SetParent keeps the world transform by default, so local scale and position are
                // reset afterwards to sit the pooled item cleanly under the root.
                Item.transform.SetParent(m_ItemRoot.transform);
                Item.transform.localScale = Vector3.one;
                Item.transform.localPosition = Vector3.zero;
            }
        }
    }
}
