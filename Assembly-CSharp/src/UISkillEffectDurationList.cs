/*
 * Shows one pooled item for each active skill effect duration of a single user. Init stores the
 * user ID and manager and subscribes to their add and remove events. UnInit unsubscribes, frees
 * every item back to the pool and empties the map, and it needs Init to have run first. Items are
 * keyed by PropsSkillType, so at most one is shown per type.
 */
using AppCore.Utility;
using SkillEffects;
using SkillsEffects.EffectDuration;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能效果
/// </summary>
public class UISkillEffectDurationList : MonoBehaviour {
    [SerializeField]
    private string _itemResPath;
    [SerializeField]
    private Transform _parent;
    private EffectDurationManager _effectDurationManager;
    private int _userId;

    public void Init(int userId, EffectDurationManager effectDurationManager) {
        _userId = userId;
        _effectDurationManager = effectDurationManager;
        effectDurationManager.OnAddSkillEffectDuration += OnAddSkillEffectDuration;
        effectDurationManager.OnRemoveSkillEffectDuration += OnRemoveSkillEffectDuration;
    }

    public void UnInit() {
        _effectDurationManager.OnAddSkillEffectDuration -= OnAddSkillEffectDuration;
		_effectDurationManager.OnRemoveSkillEffectDuration -= OnRemoveSkillEffectDuration;

		foreach ((var skillType, var item) in _durationItems) {
			AppCore.Common.GameObjectPool.Free(item.gameObject);
		}
		_durationItems.Clear();
	}

	/// <summary>
	/// Maps each shown skill type to its pooled UI item so that remove events and UnInit can find
	/// it.
	/// </summary>
	private Dictionary<PropsSkillType, UISkillEffectDurationItem> _durationItems = new Dictionary<PropsSkillType, UISkillEffectDurationItem>();


	private void OnAddSkillEffectDuration(EffectDurationManager manager,int userId,ISkillEffectDuration duration) {
		// Events for other users are ignored, because the manager reports durations for every
		// user.
		if (_userId == userId) {
			var gobj = AppCore.Common.GameObjectPool.Allocate(_itemResPath, _parent);
			gobj.transform.localScale = Vector3.one;
			gobj.transform.localPosition = Vector3.zero;
			var uiItem = gobj.GetComponent<UISkillEffectDurationItem>();
			uiItem.SetData(duration);
			// Add throws on a PropsSkillType that is already shown, so a type has to be removed
			// before it is added again.
			_durationItems.Add(duration.PropsSkillType, uiItem);
		}
	}

	private void OnRemoveSkillEffectDuration(EffectDurationManager manager,int userId,ISkillEffectDuration duration) {
		if (_userId != userId) {
			return;
		}
		UISkillEffectDurationItem uiItem;
		// A remove for a type that has no item is ignored.
		if (!_durationItems.TryGetValue(duration.PropsSkillType, out uiItem)) {
			return;
		}
		_durationItems.Remove(duration.PropsSkillType);
		AppCore.Common.GameObjectPool.Free(uiItem.gameObject);
	}
}
