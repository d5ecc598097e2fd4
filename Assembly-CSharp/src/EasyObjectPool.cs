/*
 * A generic pool keeps returned objects on a stack and hands them out again before asking the
 * subclass's CreateObject for a new one. The IPoolInit hooks run only when an object is created.
 * The get callback and IPoolGet run on every handout. IPoolReturn and the release callback run
 * before an object is pushed back.
 */
using System.Collections.Generic;

/// <summary>
/// A typed pool: subclasses make new objects; free objects are handed out again before new ones are made.
/// </summary>
public abstract class EasyObjectPool<T> : IEasyObjectPool where T : class
{
    public delegate void Action(T obj);

    /// <summary>
    /// Last in, first out: the most recently returned object is the next one handed out.
    /// </summary>
    private readonly Stack<T> _freeObjects = new Stack<T>();
    private readonly Action _actionOnGet;
    private readonly Action _actionOnRelease;

    protected EasyObjectPool()
    {
    }

    protected EasyObjectPool(Action actionOnGet, Action actionOnRelease)
    {
        _actionOnGet = actionOnGet;
        _actionOnRelease = actionOnRelease;
    }

    protected abstract T CreateObject();

    public T GetObj()
    {
        T obj;
        if (_freeObjects.Count > 0)
        {
            obj = _freeObjects.Pop();
        }
        else
        {
            obj = CreateObject();
            (obj as IPoolInit<T>)?.OnInit(this);
            (obj as IPoolInit)?.OnInit();
        }
        _actionOnGet?.Invoke(obj);
        (obj as IPoolGet)?.OnGet();
        return obj;
    }

    public void ReturnObj(T obj)
    {
        (obj as IPoolReturn)?.OnReturn();
        _actionOnRelease?.Invoke(obj);
        _freeObjects.Push(obj);
    }

    public object GetObject()
    {
        return GetObj();
    }

    public void ReturnObject(object obj)
    {
        // An object that is not a T makes this cast throw, so nothing is pushed.
        ReturnObj((T)obj);
    }
}
