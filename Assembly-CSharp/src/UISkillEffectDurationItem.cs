/*
 * Shows one timed skill effect as an icon, loading the sprite named by its Icon from the Props
 * atlas.
 */
using SkillsEffects.EffectDuration;
using UnityEngine;
using UnityEngine.UI;

public class UISkillEffectDurationItem : MonoBehaviour
{
    [SerializeField]
    private Image _icon;

    public void SetData(ISkillEffectDuration skillEffectDuration)
    {
        _icon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Props", skillEffectDuration.Icon);
    }
}
