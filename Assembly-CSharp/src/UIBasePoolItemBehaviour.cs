/*
 * Serializable base for components that show pooled items. Items come from a pool built on first
 * use, are parented under a display root and tracked in DisplayItems, and are parked back under an
 * inactive, hierarchy-hidden pool root when returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public abstract class UIBasePoolItemBehaviour<T> : GameBehaviour where T : Behaviour, IPoolItem
{
    UIBaseItemPool<T> _pool;
    protected List<T> DisplayItems;
    [SerializeField]
    T _template;
    [SerializeField]
    Transform _poolRoot;

    [SerializeField]
    Transform _displayRoot;

    protected override void Awake()
    {
        // Keeps parked items invisible and out of the editor hierarchy view.
        _poolRoot.gameObject.SetActive(false);
        _poolRoot.gameObject.hideFlags = HideFlags.HideInHierarchy;
    }

    protected T GetPoolObj()
    {
        if (_pool == null)
        {
            _pool = new UIBaseItemPool<T>(_template, _poolRoot);
        }
        if (DisplayItems == null)
        {
            DisplayItems = new List<T>();
        }
        T item = _pool.GetObj();
        DisplayItems.Add(item);
        item.gameObject.SetActive(true);
        item.transform.SetParent(_displayRoot, false);
        return item;
    }

    /// <summary>
    /// Expects an item obtained through GetPoolObj, because the pool and the DisplayItems list are
    /// only created there. The item is briefly activated, moved under the pool root, then
    /// deactivated before it goes back to the pool.
    /// </summary>
    protected void ReturnPoolObj(T item)
    {
        item.gameObject.SetActive(true);
        item.transform.SetParent(_poolRoot, false);
        item.gameObject.SetActive(false);
        _pool.ReturnObj(item);
        DisplayItems.Remove(item);
    }
}
