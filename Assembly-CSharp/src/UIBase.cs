/*
 * Base for UI components: it caches the RectTransform and refreshes whenever the object becomes
 * enabled, moving views with certain show modes to the end of their sibling list so uGUI draws
 * them above their siblings.
 */
using UnityEngine;



public abstract class UIBase : GameBehaviour
{
    RectTransform _rectTransform;
    /// <summary>
    /// The cast gives null when the transform is not a RectTransform, and in that case the cast is
    /// retried on every access.
    /// </summary>
    public RectTransform rectTransform
    {
        get
        {
            if (_rectTransform == null)
            {
                _rectTransform = transform as RectTransform;
            }
            return _rectTransform;
        }
    }

    public bool IsLoadView { get; set; }

    [SerializeField]
    UIType _typeUI;
    public UIType TypeUI
    {
        get { return _typeUI; }
        set { _typeUI = value; }
    }


    protected override void OnEnable()
    {
        base.OnEnable();
        Refresh();
    }

    public virtual void Display()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public virtual void Refresh()
    {
        // if not active, return;
        if (!gameObject.activeSelf)
        {
            return;
        }
        // Adjust Ui Display.
        if (TypeUI.UIForms_ShowMode == UIFormShowMode.ReverseChange || TypeUI.UIForms_ShowMode == UIFormShowMode.HideRelatingLayer)
        {
            transform.SetAsLastSibling();
        }

    }
}
