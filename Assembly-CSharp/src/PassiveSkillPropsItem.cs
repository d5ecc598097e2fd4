using System;
using AppCore;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One boost item on the level preview: its icon, name and the player's count, and a toggle that
/// takes it into the fight; with none left the toggle opens the view that buys it.
/// </summary>
public class PassiveSkillPropsItem : MonoBehaviour
{
    public event Action<PropsDefine, bool> OnClickUseEvent;

    [SerializeField]
    private Image _icon;
    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _count;
    [SerializeField]
    private Toggle _use;

    private PropsDefine _propsDefine;

    public void Refresh(PropsDefine propsDefine)
    {
        _propsDefine = propsDefine;
        _icon.sprite = SpriteAtlasHelper.GetSprite(propsDefine.IconAtlas, propsDefine.Icon);
        _name.text = propsDefine.DisplayName;
        _count.text = Count().ToString();
        _use.SetIsOnWithoutNotify(false);
    }

    public void OnClickUse(bool isOn)
    {
        if (isOn && Count() <= 0)
        {
            _use.SetIsOnWithoutNotify(false);
            OnClickBuy();
            return;
        }
        OnClickUseEvent?.Invoke(_propsDefine, isOn);
    }

    public void OnClickBuy()
    {
        UIViewManager.ShowView(UIBuyPvePassivePropsView.VIEW_NAME).CustomAction(_propsDefine);
    }

    private int Count()
    {
        return PlayerManager.Instance.MyPlayer.GetPropsRecord(_propsDefine.Name)?.Count ?? 0;
    }
}
