/*
 * Shows the division emblem for a division experience total by indexing a sprite array with the
 * Division from DivisionManager. Self-tracking and observer start and stop work as in
 * DivisionStar.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class DivsionIcon : MonoBehaviour
{
	[SerializeField]
	Image _imgIcon;
	[SerializeField]
	IntObserver _Observer;
	[SerializeField]
	Sprite[] m_imgIcons;
	public bool m_bIsSelf;
	public void SetIsSelf(bool bSelf)
    {
		m_bIsSelf = bSelf;
        if (m_bIsSelf)
        {
            _Observer.Events.AddListener(Refresh);
            _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
        }
        else
        {
            _Observer.Events.RemoveListener(Refresh);
        }
    }
    private void Awake()
    {
		// The serialized _imgIcon is replaced by this object's own Image.
		_imgIcon = GetComponent<Image>();
		SetIsSelf(m_bIsSelf);
        if (m_bIsSelf)
            Refresh(Singleton<PlayerManager>.Instance.MyPlayer.DivisionExp);
    }
    private void OnEnable()
    {
        _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }
    private void OnDisable()
    {
        _Observer.StopObserve();
    }
    public void Refresh(int Value)
	{
		// m_imgIcons needs a sprite for every Division value, indexed from zero; a Division at or
		// past its length throws IndexOutOfRangeException.
		_imgIcon.sprite = m_imgIcons[Singleton<DivisionManager>.Instance.GetItem(Value).Division];
	}
}
