/// <summary>
/// Declares an untyped object pool: callers take objects out and hand them back.
/// </summary>
public interface IEasyObjectPool
{
    object GetObject();
    void ReturnObject(object obj);
}
