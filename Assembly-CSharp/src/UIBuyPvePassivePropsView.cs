/*
 * Fills the passive-prop purchase popup. CustomAction takes a PropsDefine, writes its name, mascot
 * image and description, then adds one pooled goods row under the scroll list for each GoodsDefine
 * whose ItemName equals the prop's Name and whose Categories contain _goodsCategory. While the
 * popup is open it listens to the view manager's open event and closes itself when "UIShopView"
 * opens. Close complete returns every pooled row to the pool.
 */
using System.Linq;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIBuyPvePassivePropsView : UIBaseView
{
    public const string VIEW_NAME = "UIBuyPvePassivePropsView";
    [SerializeField]
    private Text _title;
    [SerializeField]
    private Text _description;
    [SerializeField]
    private string _goodsCategory;
    [SerializeField]
    private string _goodsItemResPath;
    [SerializeField]
    private ScrollRect _goodsList;
    [SerializeField]
    private Image _image;


    public override void CustomAction(object param)
    {
        // The cast throws if param is not a PropsDefine.
        var propsDefine = (PropsDefine)param;
        _title.text = propsDefine.DisplayName;
        _image.sprite = SpriteAtlasHelper.GetSprite(propsDefine.MascotAtlas, propsDefine.MascotImage);
        _image.preserveAspect = true;
        _image.SetNativeSize();
        _description.text = propsDefine.Description;

        // The callback returns true for every define, whether or not it matched.
        DefineManager.Instance.ForeachDefines<GoodsDefine>(goodsDefine =>
        {
            if (goodsDefine.ItemName == propsDefine.Name &&
                goodsDefine.Categories.Contains(_goodsCategory))
            {
                var goodsItem = GameObjectPool.Allocate(_goodsItemResPath).GetComponent<PassiveSkillPropsGoodsItem>();
                goodsItem.Refresh(goodsDefine);
                // SetParent keeps the world transform here, so the local scale is reset to one
                // afterwards.
                goodsItem.transform.SetParent(_goodsList.content);
                goodsItem.transform.localScale = Vector3.one;
            }

            return true;
        });
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        UIViewManager.GetInstance().OnOpenView += OnOpenView;
    }

    protected override void DoCloseStart()
    {
        // Removing the handler here balances the one added in DoOpenStart, so reopening the popup
        // does not stack handlers.
        UIViewManager.GetInstance().OnOpenView -= OnOpenView;
        base.DoCloseStart();
    }

    void OnOpenView(string viewName, UIBaseView view)
    {
        if (viewName == "UIShopView")
        {
            Close();
        }
    }

    protected override void DoCloseComplete()
    {
        // Only child 0 is freed on each pass, so the loop ends only once Free detaches each row
        // from the content.
        while (_goodsList.content.childCount > 0)
        {
            GameObjectPool.Free(_goodsList.content.GetChild(0).gameObject);
        }

        base.DoCloseComplete();
    }
}
