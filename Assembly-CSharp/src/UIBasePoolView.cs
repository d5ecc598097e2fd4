/*
 * View base that fills a display root with pooled copies of a template. GetPoolObj builds the pool
 * on first use, hands out an item, moves it under _displayRoot and records it in DisplayItems.
 * ReturnPoolObj and CleanPool park items under a shared inactive PoolRoot and give them back to
 * the pool. A newly created item that implements IPoolViewInit receives this view once through
 * OnInit. OnGetPoolObj and OnReleasePoolObj let subclasses react each time the pool gives out or
 * takes back an item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBasePoolView<T> : UIBaseView where T : Behaviour
{
    /// <summary>
    /// This is a static member of a generic class, so each closed type, such as
    /// UIBasePoolView&lt;A&gt; and UIBasePoolView&lt;B&gt;, gets its own root. The root survives
    /// scene loads and stays inactive, so parked items are hidden.
    /// </summary>
    public static Transform PoolRoot
    {
        get
        {
            if (_poolRoot == null)
            {
                _poolRoot = new GameObject("PoolRoot");

                  DontDestroyOnLoad(_poolRoot);
               _poolRoot.SetActive(false);

            }
            return _poolRoot.transform;
        }
    }

    static GameObject _poolRoot;

    UIBaseItemPool<T> _pool;
    protected List<T> DisplayItems = new List<T>();
    [SerializeField]
    protected T _template;
    [SerializeField]
    protected Transform _displayRoot;

    protected virtual void OnGetPoolObj(T item)
    {
    }

    protected virtual void OnReleasePoolObj(T item)
    {
    }

    protected override void Awake()
    {
        base.Awake();
        // Clones copy the template's inactive state, so new items stay hidden until GetPoolObj
        // activates them.
        _template.gameObject.SetActive(false);
    }

    public T GetPoolObj()
    {
        if (_pool==null)
        {
            _pool = new UIBaseItemPool<T>(_template, PoolRoot, OnGetPoolObj, OnReleasePoolObj);
            _pool.OnCreateObject += OnCreateObject;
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
    /// Works like GetPoolObj, but it renames the item and reparents it before activating it.
    /// </summary>
    public T GetPoolObj(string Name)
    {
        if (_pool == null)
        {
            _pool = new UIBaseItemPool<T>(_template, PoolRoot, OnGetPoolObj, OnReleasePoolObj);
            _pool.OnCreateObject += OnCreateObject;
        }
        if (DisplayItems == null)
        {
            DisplayItems = new List<T>();
        }

        T item = _pool.GetObj();
        item.gameObject.name = Name;
        DisplayItems.Add(item);
        item.transform.SetParent(_displayRoot, false);
        item.gameObject.SetActive(true);
        return item;
    }

    public void ReturnPoolObj(T item)
    {
        item.gameObject.SetActive(true);
        item.transform.SetParent(PoolRoot, false);
        item.gameObject.SetActive(false);
        _pool.ReturnObj(item);
        if (DisplayItems.Contains(item))
        {
            DisplayItems.Remove(item);
        }
    }

    public void CleanPool()
    {
        if (DisplayItems == null || DisplayItems.Count == 0)
        {
            return;
        }
        // Items are returned by index without being removed from the list, and the list is cleared
        // once at the end.
        for (int i = 0; i < DisplayItems.Count; ++i)
        {
            T item = DisplayItems[i];
            item.gameObject.SetActive(true);
            item.transform.SetParent(PoolRoot, false);
            item.gameObject.SetActive(false);
            _pool.ReturnObj(item);
        }
        DisplayItems.Clear();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_pool != null)
        {
            _pool.OnCreateObject -= OnCreateObject;
        }
    }

    /// <summary>
    /// Runs once for each newly created item, not when an item is reused from the pool later.
    /// </summary>
    private void OnCreateObject(T obj)
    {
        if (obj is IPoolViewInit<T>)
        {
            (obj as IPoolViewInit<T>).OnInit(this);
        }
    }
}
