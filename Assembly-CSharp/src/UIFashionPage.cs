/*
 * Fashion page for one role: an avatar preview plus that role's fashion items, built from pooled
 * objects. Init subscribes to disguise, collection and shop events, and Clear removes the same
 * handlers. Each handler rebuilds the list for the role last passed to Refresh. Refresh returns
 * early on null, so handlers do nothing until a role has been shown. Clicking an item either asks
 * DisguiseManager to equip an owned fashion or previews it on the avatar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

using Common;

using AppCore;
using AppCore.Common;

using Models;
using UnityEngine.EventSystems;
public class UIFashionPage : MonoBehaviour
{
    public GameObject m_ItemRoot;

    Disguise m_Role;
    /// <summary>
    /// The role last shown; handlers pass it back to Refresh, and it stays null until the first
    /// non-null Refresh.
    /// </summary>
    DisguiseDefine m_RoleDefine;

    public UIAvatarItem m_AvatarItem;

    public void Init()
    {
        DisguiseManager.Instance.OnUse += OnUse;
        DisguiseManager.Instance.OnModifyRoleFashion += OnModifyRoleFashion;
        PlayerManager.Instance.MyPlayer.Disguises.OnAdd += OnAdd;
        PlayerManager.Instance.MyPlayer.Disguises.OnRemove += OnRemove;
        PlayerManager.Instance.MyPlayer.Disguises.OnItemChanged += OnItemChanged;
        ShopManager.Instance.OnBuyGoods += OnBuyGoods;
    }

    public void Clear()
    {
        DisguiseManager.Instance.OnUse -= OnUse;
        DisguiseManager.Instance.OnModifyRoleFashion -= OnModifyRoleFashion;
        PlayerManager.Instance.MyPlayer.Disguises.OnAdd -= OnAdd;
        PlayerManager.Instance.MyPlayer.Disguises.OnRemove -= OnRemove;
        PlayerManager.Instance.MyPlayer.Disguises.OnItemChanged -= OnItemChanged;
        ShopManager.Instance.OnBuyGoods -= OnBuyGoods;
    }

    /// <summary>
    /// Result of the ModifyRoleFashion request from OnClickFasion; hides the waiting indicator
    /// shown there and redraws only on success.
    /// </summary>
    private void OnModifyRoleFashion(DisguiseManager arg1, int Error, DisguiseDefine arg3, DisguiseDefine arg4)
    {
        Waiting.Hide();

        HintUtility.ShowHintAtErrorCode(Error);

        if (Error == ErrorCode.Success)
        {
            Refresh(m_RoleDefine);
        }
    }

    private void OnUse(DisguiseManager arg1, int arg2, DisguiseDefine arg3)
    {
        Refresh(m_RoleDefine);
    }

    /// <summary>
    /// Only successful purchases of role or fashion goods trigger a redraw.
    /// </summary>
    private void OnBuyGoods(ShopManager arg1, int Error, GoodsDefine Define)
    {
        if(Error == ErrorCode.Success)
        {
            if (UIShopView.IsRole(Define) || UIShopView.IsFashion(Define))
            {
                Refresh(m_RoleDefine);
            }
        }
    }

    private void OnItemChanged(IStrKeySyncDictionary arg1, object arg2)
    {
        Refresh(m_RoleDefine);
    }

    private void OnRemove(IStrKeySyncDictionary arg1, string arg2, object arg3)
    {
        Refresh(m_RoleDefine);
    }

    private void OnAdd(IStrKeySyncDictionary arg1, string arg2, object arg3)
    {
        Refresh(m_RoleDefine);
    }

    public void Refresh(DisguiseDefine RoleDefine)
    {
        if(RoleDefine == null)
        {
            return;
        }


        m_AvatarItem.Refresh(RoleDefine);

        m_RoleDefine = RoleDefine;
        m_Role = null;
        PlayerManager.Instance.MyPlayer.Disguises.TryGetValue(m_RoleDefine.Name, out m_Role);


        // Frees child 0 each pass, so the loop ends only if GameObjectPool.Free removes the child
        // from m_ItemRoot. Unhooking the click event and clearing the group keeps a pooled item
        // from still reaching this page or this toggle group after reuse.
        while (m_ItemRoot.transform.childCount > 0)
        {
            var t = m_ItemRoot.transform.GetChild(0);
            var item = t.GetComponent<UIFasionItem>();
            item.OnClickFasion -= OnClickFasion;
            item.m_Toggle.group = null;
            GameObjectPool.Free(t.gameObject);
        }


        List<DisguiseDefine> List1 = ListPool<DisguiseDefine>.Instance.Rent();

        // Keeps only Fashion-type defines whose Role matches this role's name.
        DefineManager.Instance.ForeachDefines<DisguiseDefine>((DisguiseDefine define) =>
        {
            if (define.Type == DisguiseType.Fashion && define.Role == m_RoleDefine.Name)
            {
                List1.Add(define);
            }

            return true;
        });

        // Sorted by Order, ascending.
        List1.Sort((x, y) =>
        {
            return x.Order.CompareTo(y.Order);
        });

        ToggleGroup group = m_ItemRoot.GetComponent<ToggleGroup>();
        for (int i = 0; i < List1.Count; i++)
        {
            // Pooled items get their parent, scale and position reset so earlier use does not
            // carry over.
            var element = GameObjectPool.Allocate(UIFasionItem.RES_NAME, null, true).GetComponent<UIFasionItem>();
            element.transform.SetParent(m_ItemRoot.transform);
            element.gameObject.SetActive(true);
            element.transform.localScale = Vector3.one;
            element.transform.localPosition = Vector3.zero;
            element.OnClickFasion += OnClickFasion;
            element.m_Toggle.group = group;
            element.Refresh(List1[i], RoleDefine);
        }

        ListPool<DisguiseDefine>.Instance.Return(List1);


        // Sets each toggle on only for the item showing the in-use image, so the group selection
        // matches the worn fashion. This overrides the item's own Refresh, which turns on every
        // owned fashion of an owned role.
        for (int i = 0; i < m_ItemRoot.transform.childCount; i++)
        {
            var t = m_ItemRoot.transform.GetChild(i);
            var item = t.GetComponent<UIFasionItem>();
            item.m_Toggle.isOn = item.m_imgUsing.gameObject.activeSelf;
        }
    }

    /// <summary>
    /// Equipping needs the role and the fashion both owned and the fashion not already worn. The
    /// request then waits for OnModifyRoleFashion. A failed request shows its hint and previews
    /// nothing. Unowned fashions, or the one already worn, are only previewed on the avatar.
    /// </summary>
    private void OnClickFasion(UIFasionItem FashionItem)
    {
        if (FashionItem.m_Role != null && FashionItem.m_Fasion != null && !FashionItem.m_imgUsing.gameObject.activeSelf)
        {
            int Error = Common.Singleton<DisguiseManager>.Instance.ModifyRoleFashion(FashionItem.m_RoleDefine.Name, FashionItem.m_FasionDefine.Name);
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == ErrorCode.Success)
            {//成功了等同步 
                Waiting.Show();
                return;
            }
        }
        else
        {
            //不然只是查看 
            m_AvatarItem.ChangeCloth(FashionItem.m_FasionDefine);
        }
    }
}
