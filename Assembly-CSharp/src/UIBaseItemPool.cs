/*
 * Object pool for UI items that clones a template on demand, parents each clone under a fixed
 * transform and raises OnCreateObject so owners can set up new instances once.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class UIBaseItemPool<T> : EasyObjectPool<T> where T : Behaviour
{
    public event Action<T> OnCreateObject;
        
    private readonly T _template;
    private readonly Transform _parent;

    public UIBaseItemPool(T template, Transform parent, EasyObjectPool<T>.Action actionOnGet, EasyObjectPool<T>.Action actionOnRelease) :
        base(actionOnGet, actionOnRelease)
    {
        _template = template;
        _parent = parent;
    }

    /// <summary>
    /// Relies on the base pool's parameterless constructor, so no get or release callbacks are set.
    /// </summary>
    public UIBaseItemPool(T template, Transform parent) 
    {
        _template = template;
        _parent = parent;
    }

    private int count = 0;

    protected override T CreateObject()
    {
        // Clones are named item0, item1 and so on. The counter only advances when the clone is
        // non-null, but OnCreateObject still fires with whatever Instantiate returned.
        T item = UnityEngine.Object.Instantiate(_template);
            
        if (item != null)
        {
            item.name = $"item{count}";
            count++;
            item.transform.SetParent(_parent, false);
        }

        if (OnCreateObject != null)
        {
            OnCreateObject(item);
        }
        return item;
    }
}
