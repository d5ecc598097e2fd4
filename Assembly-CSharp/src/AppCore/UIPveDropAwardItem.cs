/*
 * Fills one award row in the level result list: the amount counts up from zero over _AniDuration
 * and the icon matches the drop type. Coins and diamonds take their amount from IntValue and need
 * only the type for the icon, while props, cards, fragments and chapter elements use StrValueCount
 * and pass StrValue as the item name. Any other drop type throws.
 */
namespace AppCore
{
    using UnityEngine;
    using UnityEngine.UI;
    using Models;
    
    public class UIPveDropAwardItem : BaseDropItem
    {
        [SerializeField]
        private float _AniDuration = 0.5f;
        
        [SerializeField]    
        private Text _amount;
        
        public void Refresh(DropResult dropResult)
        {
            switch (dropResult.Type)
            {
                case DropType.Coin:
                case DropType.Diamond:
                    {
                        this._amount.GetComponent<UIDropCoinText>().Play(0, dropResult.IntValue, this._AniDuration);
                        this.SetIcon(new BaseDropItem.DropIconParam { Type = dropResult.Type });
                    }
                    break;
                case DropType.Props:
                case DropType.PropsCardFragment:
                case DropType.PropsCard:
                case DropType.ChapterElement:
                    {
                        this._amount.GetComponent<UIDropCoinText>().Play(0, dropResult.StrValueCount, this._AniDuration);
                        this.SetIcon(new BaseDropItem.DropIconParam { Type = dropResult.Type, ItemName = dropResult.StrValue });
                    }
                    break;
                default: throw new System.Exception("Missing drop type for display: " + dropResult.Type);
            }
        }
    }
}
