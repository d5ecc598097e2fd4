/// <summary>
/// 类型对象池初始化
/// </summary>
/// <typeparam name="T"></typeparam>
public interface IPoolInit<T> where T : class
{
    /// <summary>
    /// Receives the pool of type T that the object belongs to.
    /// </summary>
    void OnInit(EasyObjectPool<T> pool);
}
