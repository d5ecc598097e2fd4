/// <summary>
/// 对象池获得之时
/// </summary>
public interface IPoolInit
{
    /// <summary>
    /// Untyped hook. Unlike IPoolInit&lt;T&gt;, it is not given its pool.
    /// </summary>
    void OnInit();
}
