using UnityEngine;

/// <summary>
/// UI类型对象池初始化
/// </summary>
/// <typeparam name="T"></typeparam>
public interface IPoolViewInit<T> where T : UnityEngine.Behaviour
{
    /// <summary>
    /// T must be a Behaviour. The hook receives the UI pool view that holds it.
    /// </summary>
    void OnInit(UIBasePoolView<T> pool);
}
