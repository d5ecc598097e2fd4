/*
 * Declares what a line fight view exposes: its root transform, board, effect duration manager, and
 * a try-get lookup of player status by user id.
 */
using UnityEngine;
using SkillsEffects.EffectDuration;
public interface ILineFightView 
{
    /// <summary>
    /// 游戏视图的根物体
    /// </summary>
    Transform Transform { get; }
    CellCheckerboard MyCheckerboard { get; }
    EffectDurationManager EffectDurationManager { get; }
    bool TrgGetPlayerStatus(int userId, out IFightPlayerStatus status);
}
