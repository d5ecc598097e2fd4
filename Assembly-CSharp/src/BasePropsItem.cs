using System;
using AppCore.PropsSkills;
using UnityEngine;

/// <summary>
/// The button of one own skill on the skills panel: a click (OnClick, its button) offers the skill
/// to the panel; the hint shows while the panel waits for the skill's target.
/// </summary>
public abstract class BasePropsItem : MonoBehaviour
{
    public event Action<BasePropsItem> OnPropsClickEvent;

    [SerializeField]
    private GameObject chooseTargetHint;

    [SerializeField]
    private EffectSound effectSound;

    private bool _responseLongPress;

    public BasePropsSkill Skill { get; private set; }

    public void SetSkill(BasePropsSkill skill) => this.Skill = skill;

    public void ResponseLongPress(bool response) => this._responseLongPress = response;

    public void ShowChooseTargetHint(bool show) => this.chooseTargetHint.SetActive(show);

    public void PlayerSoundEffect() => this.effectSound.Play(this.Skill.Define.HitSound);

    /// <summary>
    /// The button leaves the panel: its hint is hidden (the panel still reads its skill as it
    /// removes it; the next SetSkill replaces it).
    /// </summary>
    public void Clear()
    {
        this.ShowChooseTargetHint(false);
    }

    public void OnClick()
    {
        this.OnPropsClickEvent?.Invoke(this);
    }
}
