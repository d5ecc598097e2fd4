using System.Collections.Generic;

namespace Models.Interface;

/// <summary>
/// 使用技能（通常是服务器进行调用）
/// </summary>
public interface ISkillFireToCells
{
    /// <summary>
    /// 开火
    /// </summary>
    public int Fire(List<EntityIdPair> pairs);
}

/// <summary>
/// 处理技能使用后的逻辑（通常是客户端进行调用）
/// </summary>
public interface ISkillOnFireToCells
{
    /// <summary>
    /// 当技能开火以后
    /// </summary>
    public void OnFire(List<EntityIdPair> pairs);
}
