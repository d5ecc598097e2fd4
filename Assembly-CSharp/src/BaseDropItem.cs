/*
 * Sets a drop's icon sprite from its drop type. Coin and diamond use fixed sprites from a common
 * atlas. The item-based types look up a definition by item name in the define manager and take the
 * sprite name from it. Derived components fill a DropIconParam and call SetIcon, which receives
 * the struct by readonly reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseDropItem : MonoBehaviour
{
    [SerializeField]
    private Image _icon;

    public struct DropIconParam
    {
        public Models.DropType Type;
        public string ItemName;
    }

    /// <summary>
    /// A type with no case falls to default and leaves whatever sprite the image already had.
    /// ItemName is read only by the define lookups.
    /// </summary>
    protected void SetIcon(in DropIconParam dropScheme)
    {
        switch (dropScheme.Type)
        {
            case Models.DropType.Coin:
                _icon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Common", "Point");
                break;
            case Models.DropType.Diamond:
                _icon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Common", "Diamond");
                break;
            // Only Props takes the atlas from its definition. The three cases below pair a fixed
            // atlas with the definition's icon or image name.
            case Models.DropType.Props:
                {
                    var define = Common.Singleton<Common.DefineManager>.Instance.GetDefine<Models.PropsDefine>(dropScheme.ItemName);
                    _icon.sprite = SpriteAtlasHelper.GetSprite(define.SmallIconAtlas, define.SmallIcon);
                }
                break;
            case Models.DropType.PropsCard:
                {
                    var define = Common.Singleton<Common.DefineManager>.Instance.GetDefine<Models.PropsCardDefine>(dropScheme.ItemName);
                    _icon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/PropsCard", define.Icon);
                }
                break;
            case Models.DropType.PropsCardFragment:
                {
                    var define = Common.Singleton<Common.DefineManager>.Instance.GetDefine<Models.PropsCardFragmentDefine>(dropScheme.ItemName);
                    _icon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Props", define.Icon);
                }
                break;
            case Models.DropType.ChapterElement:
                {
                    var define = Common.Singleton<Common.DefineManager>.Instance.GetDefine<Models.ChapterElementDefine>(dropScheme.ItemName);
                    _icon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Props", define.Image);
                }
                break;
            default:
                break;
        }
    }
}
