namespace Models.Interface;

/// <summary>
/// 使用技能（通常是服务器进行调用）
/// </summary>
public interface ISkillFire
{
    /// <summary>
    /// 开火
    /// </summary>
    public int Fire();
}

/// <summary>
/// 处理技能使用后的逻辑（通常是客户端进行调用）
/// </summary>
public interface ISkillOnFire
{
    /// <summary>
    /// 当技能开火以后
    /// </summary>
    public void OnFire();
}
