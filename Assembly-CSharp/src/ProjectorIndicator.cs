/*
 * Ground indicator drawn through a Projector. Setting IndicatorType swaps the projector material
 * to the one for that usage, loaded through ResourcePool, and SetRange sets the projected size.
 */
using UnityEngine;
using AppCore.Common;

/// <summary>
/// 地表Projector指示器
/// </summary>
public class ProjectorIndicator : MonoBehaviour
{
    public const string RES_PATH = "Art/Fight/Indicator/ProjectorIndicator";

    [SerializeField]
    private Projector _projector;

    /// <summary>
    /// 指示器类型
    /// </summary>
    public enum IndicatorTUsage
    {
        /// <summary>
        /// 未知
        /// </summary>
        Undefined,
        /// <summary>
        /// 怪物视野范围
        /// </summary>
        MonsterSightRange,
        /// <summary>
        /// 开火技能范围
        /// </summary>
        FireSkillRange,
        /// <summary>
        /// 可开火
        /// </summary>
        CanFire,
        /// <summary>
        /// 不可开火
        /// </summary>
        CanotFire
    }

    /// <summary>
    /// Starts as Undefined, the enum default.
    /// </summary>
    private IndicatorTUsage _type;
    public IndicatorTUsage IndicatorType
    {
        get { return _type; }
        set
        {
            // Assigning the current type again returns early, so no material is reloaded.
            if (value == _type)
            {
                return;
            }
            _type = value;

            // Undefined matches no case, so it keeps the previous material while the stored type
            // changes; assigning the earlier type afterwards loads that material again.
            switch (value)
            {
                case IndicatorTUsage.MonsterSightRange:
                    SetMonsterSightRangeCircle();
                    break;
                case IndicatorTUsage.FireSkillRange:
                    SeFireSkillRangeCircle();
                    break;
                case IndicatorTUsage.CanFire:
                    SetCanFireCircle();
                    break;
                case IndicatorTUsage.CanotFire:
                    SetCanotFireCircle();
                    break;
            }
        }
    }

    /// <summary>
    /// Materals
    /// </summary>
    private const string Material_MonsterSightRange = "Art/Fight/Indicator/Circle/MonsterSightRange";
    /// <summary>
    /// Each of these paths is loaded by exactly one of the setters below, when its usage is chosen.
    /// </summary>
    private const string Material_FireSkillRange = "Art/Fight/Indicator/Circle/FireSkillRange";
    private const string Material_CanFire = "Art/Fight/Indicator/Circle/CanFire";
    private const string Material_CanotFire = "Art/Fight/Indicator/Circle/CanotFire";

    /// <summary>
    /// 设置为怪物视野范围
    /// </summary>
    private void SetMonsterSightRangeCircle()
    {
        _projector.material = ResourcePool.LoadResource<Material>(Material_MonsterSightRange);
    }

    /// <summary>
    /// 设置开火技能范围
    /// </summary>
    private void SeFireSkillRangeCircle()
    {
        _projector.material = ResourcePool.LoadResource<Material>(Material_FireSkillRange);
    }

    /// <summary>
    /// 设置为可开火
    /// </summary>
    private void SetCanFireCircle()
    {
        _projector.material = ResourcePool.LoadResource<Material>(Material_CanFire);
    }

    /// <summary>
    /// 设置为不可开火
    /// </summary>
    private void SetCanotFireCircle()
    {
        _projector.material = ResourcePool.LoadResource<Material>(Material_CanotFire);
    }

    /// <summary>
    /// 设置范围
    /// </summary>
    /// <param name="range"></param>
    public void SetRange(float range)
    {
        // Projector.orthographicSize is half the projection's size in orthographic mode, so a
        // range of 5 gives an area 10 units across.
        _projector.orthographicSize = range;
    }
}
