using AppCore.Controllers;
using UnityEngine;

/// <summary>
/// The level's targets shown over the board while the fight shows them (ReadyBattleState); its
/// raycast mask keeps clicks off the board meanwhile.
/// </summary>
public class LevelTargetAminEvent : MonoBehaviour
{
    [SerializeField]
    private GameObject _targets;
    [SerializeField]
    private GameObject _raycastMask;

    public void Init(IFightController fightController)
    {
        _targets.SetActive(true);
        ShowRaycastMask(true);
    }

    public void UnInit(IFightController fightController)
    {
        _targets.SetActive(false);
        ShowRaycastMask(false);
    }

    public void ShowRaycastMask(bool show)
    {
        _raycastMask.SetActive(show);
    }
}
