/*
 * Props panel for last-stand mode that splits item slots into assist and attack groups by skill
 * category. Adding an item allocates a pooled item under the matching parent and plays that
 * group's get-effect for _effectDuration seconds, converted to milliseconds. Removing an item
 * frees it and hides the matching effect. Both effects are initialized in DoBeforeInit and torn
 * down in DoUnInit.
 */
using System.Linq;
using AppCore.Common;
using AppCore.PropsSkills;
using Models;
using UnityEngine;

public class LastStandPropsOperationPnl : BasePropsOperationPnl
{
	[SerializeField]
	private Transform _assistPropsParent;

	[SerializeField]
	private Transform _attackPropsParent;

	[SerializeField]
	private float _effectDuration;

	[SerializeField]
	private LastStandGetPropsEffect _assistPropsGetEffect;

	[SerializeField]
	private LastStandGetPropsEffect _attackPropsGetEffect;

	protected override void DoBeforeInit()
	{
		base.DoBeforeInit();
		_assistPropsGetEffect.Init();
		_attackPropsGetEffect.Init();
	}
	
	protected override void DoUnInit()
	{
		base.DoUnInit();
		_assistPropsGetEffect.UnInit();
		_attackPropsGetEffect.UnInit();
	}

	protected override BasePropsItem[] GetPropsItems()
	{
		var t1 = _assistPropsParent.GetComponentsInChildren<BasePropsItem>();
		var t2 = _attackPropsParent.GetComponentsInChildren<BasePropsItem>();
		// Assist items come first. Union drops any item found under both parents.
		return t1.Union(t2).ToArray();
	}

	protected override BasePropsItem AddSkillItem(long id, BasePropsSkill skill)
	{

		Transform parent;
		// Any category other than Assist is treated as an attack prop.
		if (skill.Define.Category == LastStandSkillCategory.Assist)
		{
			parent = _assistPropsParent;
			// Seconds become milliseconds, so 1.5 gives 1500. The cast drops any fraction of a
			// millisecond.
			_assistPropsGetEffect.Show((int) (_effectDuration * 1000));
		}
		else
		{
			parent = _attackPropsParent;
			_attackPropsGetEffect.Show((int)(_effectDuration * 1000));
		}
		
		// Allocated without a parent and then reparented. Scale and position are reset so a reused
		// pooled object sits at the parent's origin at unit scale.
		var propsItem = GameObjectPool.Allocate(PropsItemRes, null).GetComponent<BasePropsItem>();
		propsItem.transform.SetParent(parent);
		propsItem.transform.localScale = Vector3.one;
		propsItem.transform.localPosition = Vector3.zero;
		propsItem.gameObject.SetActive(true);
		return propsItem;
	}

	protected override void RemoveSkillItem(BasePropsItem item)
	{
		GameObjectPool.Free(item.gameObject);
		if (item.Skill.Define != null)
		{
			if (item.Skill.Define.Category == LastStandSkillCategory.Assist)
			{
				_assistPropsGetEffect.Hide();
			}
			else
			{
				_attackPropsGetEffect.Hide();
			}
		}
		else
		{
			_assistPropsGetEffect.Hide();
			_attackPropsGetEffect.Hide();
		}
	}

	protected override void DoHintUseProps(int autoCloseInterval)
	{
		// GetChild(0) throws when there are no children, so an empty assist group shows no hint.
		if (_assistPropsParent.childCount == 0)
		{
			return;
		}
		var item1 = _assistPropsParent.GetChild(0);
		if (item1 != null)
		{
			UIBubbleHintView.ShowBubbleHint(item1.GetComponent<RectTransform>(),
				Language.HintUsePropsToDestroyCell, autoCloseInterval);
		}
	}

	protected override void OnFireToPlayerSkillClick()
	{
		// -1 clears any chosen target before the state change.
		TargetPlayerId = -1;
		StateMachine.ChangeState(5);
	}
	
}
