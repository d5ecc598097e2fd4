/*
 * Hero entry in a list that shows a head icon, a selected or unselected frame, and an active flag.
 * It reports selection changes to subscribers through OnSelectEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBarHeroItem : MonoBehaviour
{
    public const string RES_NAME = "Views/BarView/PFBBarHeroItem";
    public const string SPRITE_ATLAS_NAME = "SpriteAtlas/HeroIcon";

    [SerializeField]
    private Image m_imgHeadIcon;

    [SerializeField]
    private Image m_imgSelectedFrame;

    [SerializeField]
    private Image m_imgUnselectFrame;

    [SerializeField]
    private Image m_imgActiveFlag;

    private bool _bSelected;
    public bool IsSelected
    {
        get { return _bSelected; }
        set
        {            
            // The frames are refreshed on every set, but the event fires only when the value
            // changes, so setting true twice raises it once.
            Misc.SetActive(m_imgSelectedFrame, value);
            Misc.SetActive(m_imgUnselectFrame, !value);

            if (_bSelected != value)
            {
                _bSelected = value;
                OnSelectEvent?.Invoke(this);
            }
        }
    }

    public bool IsActived
    {
        set { Misc.SetActive(m_imgActiveFlag, value); }
        get { return m_imgActiveFlag.gameObject.activeSelf; }
    }

    public event Action<UIBarHeroItem> OnSelectEvent;

    public void Clean()
    {
        // Detaches the item from its parent and resets both flags. If the item was selected, this
        // raises OnSelectEvent with IsSelected false.
        transform.SetParent(null);

        IsSelected = false;
        IsActived = false;
    }

    public void OnClick()
    {
        IsSelected = true;
    }
}
