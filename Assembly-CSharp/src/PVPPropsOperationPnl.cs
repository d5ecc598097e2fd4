using AppCore.Common;
using AppCore.PropsSkills;
using UnityEngine;

/// <summary>
/// The skills panel of the PVP fights: one row of buttons.
/// </summary>
public class PVPPropsOperationPnl : BasePropsOperationPnl
{
    [SerializeField]
    private Transform _propsParent;

    protected override BasePropsItem[] GetPropsItems() => this._propsParent.GetComponentsInChildren<BasePropsItem>();

    protected override BasePropsItem AddSkillItem(long id, BasePropsSkill skill)
    {
        var propsItem = GameObjectPool.Allocate(this.PropsItemRes, null).GetComponent<BasePropsItem>();
        propsItem.transform.SetParent(this._propsParent);
        propsItem.transform.localScale = Vector3.one;
        propsItem.transform.localPosition = Vector3.zero;
        propsItem.gameObject.SetActive(true);
        return propsItem;
    }

    /// <summary>
    /// The target is the player clicked next.
    /// </summary>
    protected override void OnFireToPlayerSkillClick()
    {
        this.StateMachine.ChangeState(ChoosePlayerStateId);
    }

    protected override void RemoveSkillItem(BasePropsItem item)
    {
        GameObjectPool.Free(item.gameObject);
    }
}
