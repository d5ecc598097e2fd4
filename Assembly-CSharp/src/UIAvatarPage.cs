/*
 * Shows every role-type disguise define as a pooled UIAvatarItem row under m_ItemRoot, sorted by
 * Order, and switches to the fashion sub-page when a row asks to change clothes. Init hooks
 * disguise-manager, player-disguise and shop events, and each of them rebuilds the list through
 * Refresh. Clear unhooks the same handlers, so Init and Clear must be called in pairs. Init does
 * not fill the list; the owner calls Refresh afterwards.
 */
using AppCore;
using Models;
using UnityEngine;

public class UIAvatarPage : MonoBehaviour
{
    public GameObject m_ItemRoot;
    public UIFashionPage m_FashionPage;

    /// <summary>
    /// Each call adds another set of subscriptions, so a second Init without a Clear makes every
    /// event rebuild the list twice.
    /// </summary>
    public void Init()
    {
        Common.Singleton<DisguiseManager>.Instance.OnUse += OnUse;
        Common.Singleton<DisguiseManager>.Instance.OnModifyRoleFashion += OnModifyRoleFashion;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnAdd += OnAdd;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnRemove += OnRemove;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnItemChanged += OnItemChanged;
        Common.Singleton<ShopManager>.Instance.OnBuyGoods += OnBuyGoods;
        m_FashionPage.Init();
        // The page always starts on the item list, with the fashion page hidden.
        m_ItemRoot.SetActive(true);
        m_FashionPage.gameObject.SetActive(false);
    }

    public void OnCloseChangeCloth()
    {
        m_ItemRoot.SetActive(true);
        m_FashionPage.gameObject.SetActive(false);
    }

    public void Clear()
    {
        m_FashionPage.Clear();
        Common.Singleton<DisguiseManager>.Instance.OnUse -= OnUse;
        Common.Singleton<DisguiseManager>.Instance.OnModifyRoleFashion -= OnModifyRoleFashion;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnAdd -= OnAdd;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnRemove -= OnRemove;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnItemChanged -= OnItemChanged;
        Common.Singleton<ShopManager>.Instance.OnBuyGoods -= OnBuyGoods;
    }

    /// <summary>
    /// The list is rebuilt only on success; any other error code leaves the current rows as they
    /// are.
    /// </summary>
    private void OnModifyRoleFashion(DisguiseManager arg1, int Error, DisguiseDefine arg3, DisguiseDefine arg4)
    {
        if (Error == (int)ErrorCode.Success)
        {
            this.Refresh();
        }
    }

    private void OnBuyGoods(ShopManager arg1, int Error, GoodsDefine Define)
    {
        if (Error == (int)ErrorCode.Success)
        {
            this.Refresh();
        }
    }

    /// <summary>
    /// Hides the waiting indicator that a successful use request showed, reports the code and
    /// rebuilds whether or not the use succeeded.
    /// </summary>
    private void OnUse(DisguiseManager arg1, int Code, DisguiseDefine Define)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        this.Refresh();
    }

    private void OnItemChanged(Common.IStrKeySyncDictionary arg1, object arg2)
    {
        this.Refresh();
    }

    private void OnRemove(Common.IStrKeySyncDictionary arg1, string arg2, object arg3)
    {
        this.Refresh();
    }

    private void OnAdd(Common.IStrKeySyncDictionary arg1, string arg2, object arg3)
    {
        this.Refresh();
    }

    public void Refresh()
    {
        // Child 0 is taken each pass, so the loop ends only once Free takes the object out from
        // under m_ItemRoot.
        while (m_ItemRoot.transform.childCount > 0)
        {
            Transform item = m_ItemRoot.transform.GetChild(0);
            // The handler is detached before pooling, so a reused item cannot call back into this
            // page.
            item.GetComponent<UIAvatarItem>().OnChangeCloth -= OnClickChangeCloth;
            AppCore.Common.GameObjectPool.Free(item.gameObject);
        }

        var List1 = Common.ListPool<DisguiseDefine>.Instance.Rent();
        Common.Singleton<Common.DefineManager>.Instance.ForeachDefines<DisguiseDefine>((DisguiseDefine define) => {
            if(define.Type == DisguiseType.Role)
            {
                List1.Add(define);
            }
            return true;
        });
        // Sorts ascending by Order: orders 3, 1, 2 come out as 1, 2, 3. List.Sort is not stable,
        // so equal orders may come out in any order.
        List1.Sort((x, y) => x.Order.CompareTo(y.Order));

        for (int i = 0; i < List1.Count; i++)
        {
            UIAvatarItem temp = AppCore.Common.GameObjectPool.Allocate(UIAvatarItem.RES_NAME, null, true).GetComponent<UIAvatarItem>();
            temp.gameObject.SetActive(true);
            temp.Refresh(List1[i]);
            // SetParent keeps the world transform by default, so scale and local position are
            // reset to undo leftovers from pooling.
            temp.transform.SetParent(m_ItemRoot.transform);
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            temp.OnChangeCloth += OnClickChangeCloth;
        }
        Common.ListPool<DisguiseDefine>.Instance.Return(List1);
    }

    /// <summary>
    /// Hides the list and shows the fashion page for the clicked row's define; OnCloseChangeCloth
    /// switches back.
    /// </summary>
    private void OnClickChangeCloth(UIAvatarItem obj)
    {
        m_ItemRoot.SetActive(false);
        m_FashionPage.gameObject.SetActive(true);
        m_FashionPage.Refresh(obj.m_Define);
    }
}
