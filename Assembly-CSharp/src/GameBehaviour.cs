/*
 * Abstract MonoBehaviour base that declares Unity's lifecycle, editor and UI callbacks as empty
 * protected virtual methods for subclasses to override. It also adds two status queries: whether
 * the component is fully active, and whether it has been destroyed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public abstract class GameBehaviour : MonoBehaviour
{
    protected virtual void Awake()
    {

    }

    protected virtual void OnEnable()
    {

    }
    protected virtual void Start()
    {
        
    }

    protected virtual void OnDisable()
    {
        
    }

    protected virtual void OnDestroy()
    {
        
    }

    public virtual bool IsActive()
    {
        // Needs the component's own enabled flag, Unity's isActiveAndEnabled and the GameObject's
        // activeInHierarchy all true; any false one makes it false.
        return enabled && isActiveAndEnabled && gameObject.activeInHierarchy;
    }

    #region 同MonoBehavior函数 不为其他函数提供自身的事件接收， 单纯的同EditorCallback

    protected virtual void OnValidate()
    {
        
    }
    protected virtual void Reset()
    {
        
    }

    protected virtual void OnRectTransformDimensionsChange() { }

    protected virtual void OnBeforeTransformParentChanged() { }
    
    protected virtual void OnTransformParentChanged() { }

    protected virtual void OnDidApplyAnimationProperties() { }

    protected virtual void OnCanvasGroupChanged() {
    }

    protected virtual void OnCanvasHierarchyChanged() { }
    #endregion
    /// <summary>
    /// 确定组件是否已经摧毁
    /// </summary>
    /// <returns></returns>
    public bool IsDestroyed()
    {
        // Unity overloads == for UnityEngine.Object, so a destroyed component compares equal to
        // null even while the C# reference still exists.
        return this == null;
    }
    
}
