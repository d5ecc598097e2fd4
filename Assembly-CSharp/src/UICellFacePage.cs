/*
 * A page listing the player's owned line-cell-face disguises, with a preview and a use button for
 * the selected one. Init and Clear add and remove the disguise event handlers as a pair, and every
 * event rebuilds the rows through Refresh. The selection is kept as a define name, so it survives
 * rebuilds and is restored afterwards. If that name is gone, the first row is selected instead.
 */
using AppCore;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UICellFacePage : MonoBehaviour
{
    public GameObject m_ItemRoot;
    public Image m_imgPreview;
    public Button m_btnUse;
    public Text m_labPreviewTitle;
    public Text m_labUse;
    /// <summary>
    /// The selected row's DefineName; Clear resets it to "" and Refresh does not touch it.
    /// </summary>
    string m_SelectedItem;
    /// <summary>
    /// True only while Refresh is rebuilding rows.
    /// </summary>
    bool m_bRefreshing;

    public void Init()
    {
        Common.Singleton<DisguiseManager>.Instance.OnUse += OnUse;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnAdd += OnAdd;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnRemove += OnRemove;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnItemChanged += OnItemChanged;
    }

    public void Clear()
    {
        Common.Singleton<DisguiseManager>.Instance.OnUse -= OnUse;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnAdd -= OnAdd;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnRemove -= OnRemove;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises.OnItemChanged -= OnItemChanged;
        m_SelectedItem = "";
    }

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

    /// <summary>
    /// A linear search over the current rows by DefineName; it returns null when no row matches.
    /// </summary>
    UICellFaceItem getCellFaceItem(string DefineName)
    {
        for (int i = 0; i < m_ItemRoot.transform.childCount; i++)
        {
            UICellFaceItem item = m_ItemRoot.transform.GetChild(i).GetComponent<UICellFaceItem>();
            if (item.m_D.DefineName == DefineName)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Hands off to the row, so the expired-to-shop case and the waiting indicator are handled
    /// there.
    /// </summary>
    public void OnClickUse()
    {
        var item = getCellFaceItem(m_SelectedItem);
        if(item!=null)
        {
            item.OnClickUse();
        }
    }

    void RefreshPreview(UICellFaceItem obj)
    {
        m_imgPreview.sprite = SpriteAtlasHelper.GetSprite(obj.m_D.Define.SpriteAtlas, obj.m_D.Define.Image);
        m_labPreviewTitle.text = obj.m_D.Define.DisplayName;
        // The use button is disabled when the previewed disguise is already the player's current
        // one.
        m_btnUse.interactable = !obj.IsUsing();

        m_labUse.text = Language.Use;
    }

    public void OnClickItem(UICellFaceItem obj)
    {
        // OnClick raised while rows are being rebuilt is ignored, so m_SelectedItem keeps the
        // previous choice until the reselection below.
        if (m_bRefreshing)
            return;
        m_SelectedItem = obj.m_D.DefineName;
        RefreshPreview(obj);
    }

    public void Refresh()
    {
        m_bRefreshing = true;
        while (m_ItemRoot.transform.childCount > 0)
        {
            Transform item = m_ItemRoot.transform.GetChild(0);
            item.GetComponent<UICellFaceItem>().OnClick -= OnClickItem;
            AppCore.Common.GameObjectPool.Free(item.gameObject);
        }
        foreach (var D in Common.Singleton<PlayerManager>.Instance.MyPlayer.Disguises)
        {
            if (D.Value.Define.Type == DisguiseType.LineCellFace)
            {
                UICellFaceItem temp = AppCore.Common.GameObjectPool.Allocate(UICellFaceItem.RES_NAME, null, true).GetComponent<UICellFaceItem>();
                temp.gameObject.SetActive(true);
                temp.Refresh(D.Value);
                temp.transform.SetParent(m_ItemRoot.transform);
                temp.transform.localScale = Vector3.one;
                temp.transform.localPosition = Vector3.zero;
                // All rows share the root's ToggleGroup, so only one can be on at a time.
                temp.m_Toggle.group = m_ItemRoot.GetComponent<ToggleGroup>();
                temp.OnClick += OnClickItem;
                temp.GetComponent<Toggle>().isOn = false;
            }
        }
        // The guard is lowered before the reselection, so switching that toggle on can reach
        // OnClickItem and update the preview.
        m_bRefreshing = false;
        // Example: if the selected disguise was removed, no row matches and the first row is
        // chosen instead; with no rows at all, the preview stays as it was.
        UICellFaceItem selectedItem = getCellFaceItem(m_SelectedItem);
        if (selectedItem != null)
        {
            selectedItem.m_Toggle.isOn = true;
        }
        else if (m_ItemRoot.transform.childCount > 0)
        {
            // Selects the first row when at least one owned cell face exists.
            m_ItemRoot.transform.GetChild(0).GetComponent<UICellFaceItem>().m_Toggle.isOn = true;
        }
    }
}
