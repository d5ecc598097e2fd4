/// <summary>
/// 从池子中取得物体后触发
/// </summary>
public interface IPoolGet
{
    /// <summary>
    /// 获得之时
    /// </summary>
    void OnGet();
}
