using UnityEngine;

/// <summary>
/// The flying icon of a fired skill, from the attacker's status to the target's.
/// </summary>
public class PropsHitEffectItem : MonoBehaviour
{
    public string Icon { get; private set; }

    public void SetIcon(string icon) => this.Icon = icon;
}
