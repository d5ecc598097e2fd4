/// <summary>
/// 被返回池子之前触发
/// </summary>
public interface IPoolReturn
{
    /// <summary>
    /// 将要返回池子
    /// </summary>
    void OnReturn();
}
