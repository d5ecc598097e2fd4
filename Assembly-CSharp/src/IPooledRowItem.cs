/*
 * Declares a pooled UI row item: its GameObject, a generic data refresh limited to reference
 * types, and its return to the pool.
 */
using UnityEngine;
/// <summary>
/// UI池子物体
/// </summary>
public interface IPooledRowItem
{
    GameObject GameObject{get;}

    void RefreshData<T>(T data) where T : class;

    void DoReturn();
}
