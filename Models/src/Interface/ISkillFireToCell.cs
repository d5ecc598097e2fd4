namespace Models.Interface;

/// <summary>
/// Uses a skill on one map cell, usually server-called; ISkillOnFireToCell reacts afterward with
/// the same cell.
/// </summary>
public interface ISkillFireToCell
{
    /// <summary>
    /// 开火
    /// </summary>
    public int Fire(in long cellId);
}

/// <summary>
/// 处理技能使用后的逻辑（通常是客户端进行调用）
/// </summary>
public interface ISkillOnFireToCell
{
    /// <summary>
    /// 当技能开火以后
    /// </summary>
    public void OnFire(in long cellId);
}
