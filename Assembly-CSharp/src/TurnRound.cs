/*
 * Runs a looping carousel of UI items along one axis. Drags and clicks move a target position,
 * _currentPos. Each Update eases the axis controller toward that target, wraps both by the root
 * rect's size, places each item at the axis plus index times the spacing, and scales items by how
 * near they are to the center. The largest item is brought to the front and raises the open event.
 * UpdateElementOffset must run before Update, and again whenever the item count or rect size
 * changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TurnRoundItem : UIBase 
{
    public String Text;
    public int Index;

    public Image _imageUI;
	public Image ImageUI {
		get { return _imageUI; }
	}

	CanvasGroup _canvasGroupUI;
	/// <summary>
	/// Adds a CanvasGroup on first read and returns that same instance afterwards.
	/// </summary>
	public CanvasGroup CanvasGroupUI {
		get {
			if (_canvasGroupUI == null) {
				_canvasGroupUI = gameObject.AddComponent<CanvasGroup>();
			}
			return _canvasGroupUI;
		}
	}
	
	/// <summary>
	/// Items compare equal by Index, which UpadteItem resets each frame to the list position, so
	/// Remove matches by the current slot.
	/// </summary>
	public override bool Equals(object other)
	{
		return this.Index == ((TurnRoundItem)other).Index;
	}

	public override int GetHashCode()
	{
		return this.Index;
	}



}

[Serializable]
public class IntUnityEvent : UnityEvent<TurnRoundItem>
{
}

public class TurnRoundRoot : UIBase,IDragHandler,IEndDragHandler {
	
	/// <summary>
	/// Half-extents of the root rect around zero; these are the wrap bounds for the axis and for
	/// every item.
	/// </summary>
	public struct OffsetRect
	{
		public float MinX;
		public float MaxX;
		public float MinY;
		public float MaxY;

		public override string ToString()
		{
			return string.Format("MinX:{0},MaxX:{1},MinY:{2},MaxY:{3}", MinX, MaxX, MinY, MaxY);
		}
	}

	public enum Direction
	{
		Horizontal,
		Vertical,
	}
	[SerializeField]
	private Direction _direction = Direction.Horizontal;

	[SerializeField]
	private List<TurnRoundItem> _transforms;

	[SerializeField]
	private Text _textUI;
    
    [SerializeField]
    private RectTransform _axisCtrler;
    [SerializeField]
    private Vector2 _currentPos;


	private int _offsetX;
	private int _offsetY;

    [SerializeField]
    private IntUnityEvent _onOpenMode = new IntUnityEvent();
	private int _currentIndex = -1;

	private OffsetRect _offsetRect;
    
    
    

	public void Start() {
		UpdateElementOffset();
	}

    public void AddItem(TurnRoundItem item)
    {
        _transforms.Add(item);
    }
    
    public void RemoveItem(TurnRoundItem item)
    {
        _transforms.Remove(item);
    }

	public void ForEachItems(Action<TurnRoundItem> callback)
	{
		GameUtility.For(_transforms, callback);
	}

	public void ClearItems()
	{
        _transforms.Clear();
    }

    /// <summary>
    /// Needs at least one item, because the integer spacing divides by the count. The cast applies
    /// to the width before the division: width 500.7 with 3 items gives 500 / 3 = 166.
    /// </summary>
    public void UpdateElementOffset()
	{
		var itemCount = _transforms.Count;
		_offsetX = (int)this.rectTransform.rect.width / itemCount;
        _offsetY = (int)this.rectTransform.rect.height / itemCount;
		_offsetRect.MinX = -this.rectTransform.rect.width * 0.5f;
		_offsetRect.MaxX = this.rectTransform.rect.width * 0.5f;
		_offsetRect.MinY = -this.rectTransform.rect.height * 0.5f;
		_offsetRect.MaxY = this.rectTransform.rect.height * 0.5f;
	}

	/// <summary>
	/// Moves only the target; the visible axis follows it through the easing in UpdateAxis. The
	/// last delta stays in _distance, which sets OnEndDrag's rounding direction.
	/// </summary>
	public void OnDrag(PointerEventData eventData)
	{
		if (_direction == Direction.Horizontal)
		{
			_currentPos.x += eventData.delta.x;
			_distance = eventData.delta.x;
		}
		else
		{
			_currentPos.y += eventData.delta.y;
			_distance = eventData.delta.y;
		}
		
	}

	private float maxScale;
	public void Update() {
        maxScale = 0;
        UpdateAxis();
		GameUtility.For(_transforms, UpadteItem);
		SetLastSiblingTransform(_newLastSiblingTransform);
    }

	private TurnRoundItem _lodLastSiblingTransform;
	private TurnRoundItem _newLastSiblingTransform;
	/// <summary>
	/// Acts only when the front item changes, so the reordering, the label update and the event
	/// happen once per change.
	/// </summary>
	private void SetLastSiblingTransform(TurnRoundItem lastSiblingTransform)
	{
		if (_lodLastSiblingTransform != lastSiblingTransform)
		{
			_lodLastSiblingTransform = lastSiblingTransform;
			_lodLastSiblingTransform.transform.SetAsLastSibling();
			_textUI.text = _lodLastSiblingTransform.Text;
			_currentIndex = _lodLastSiblingTransform.Index;
			_onOpenMode.Invoke(_lodLastSiblingTransform);
        }
	}

	/// <summary>
	/// Scrolls the clicked item to the center by the shorter way around. Example: 5 items, width
	/// 500, spacing 100, current index 3. Item 0 wraps to x = 200, so its index becomes 5, that is
	/// 2 cells, and _currentPos.x drops by 200.
	/// </summary>
	public void OnClickItem(int index)
	{
		if (_currentIndex == index)
		{
			OnClickCurrentItem();
			return;
		}
        
		if (_direction == Direction.Horizontal)
		{
			if (_transforms[index].rectTransform.anchoredPosition.x > 0)
			{
				if (index < _currentIndex)
				{
                    index += _transforms.Count;
                }
			}
			else
			{
				if (index > _currentIndex)
				{
					index -= _transforms.Count;
				}
			}

			int offsetCellCount = index - _currentIndex;
            
			int offset = offsetCellCount * _offsetX;
            
			_currentPos.x -= offset;
        }
		else
		{
			if (_transforms[index].rectTransform.anchoredPosition.y > 0)
			{
				if (index < _currentIndex)
				{
                    index += _transforms.Count;
                }
			}
			else
			{
				if (index > _currentIndex)
				{
					index -= _transforms.Count;
				}
			}

			int offsetCellCount = index - _currentIndex;
            
			int offset = offsetCellCount * _offsetY;
			_currentPos.y -= offset;
        }
	}

	public void OnClickCurrentItem()
	{
		_onOpenMode.Invoke(_lodLastSiblingTransform);
	}

	/// <summary>
	/// Scale runs from 0.5 at the rect edge to 1.25 at the center. Example: width 500 and x = 125
	/// give InverseLerp(-250, 0, -125) = 0.5, so the scale is 0.875. On a tie the earlier item
	/// stays in front.
	/// </summary>
	private bool UpadteItem(int i, TurnRoundItem item)
	{
		RectTransform trans = item.rectTransform;
		item.Index = i;
		float scale = 0f;

		if (_direction == Direction.Horizontal)
		{
			trans.anchoredPosition = _axisCtrler.anchoredPosition + new Vector2(_offsetX * i, 0);
			trans.anchoredPosition = CorrectPosition(trans.anchoredPosition);
			scale = Mathf.InverseLerp(_offsetRect.MinX, 0, -Mathf.Abs(trans.anchoredPosition.x));
		}
		else
		{
			trans.anchoredPosition = _axisCtrler.anchoredPosition + new Vector2(0, _offsetY * i);
			trans.anchoredPosition = CorrectPosition(trans.anchoredPosition);
			scale = Mathf.InverseLerp(_offsetRect.MinY, 0, -Mathf.Abs(trans.anchoredPosition.y));
		}

		scale = Mathf.Lerp(0.5f, 1.25f, scale);
		trans.localScale = new Vector3(scale, scale, scale);
		if (scale > maxScale)
		{
			maxScale = scale;
			_newLastSiblingTransform = item;
		}

		return true;
	}

	/// <summary>
	/// Each frame the axis moves a fraction deltaTime × 2 of the remaining gap, about 3% at 60 fps.
	/// The target shifts with the axis whenever the axis wraps, so the motion continues without a
	/// jump.
	/// </summary>
	void UpdateAxis()
	{
		_axisCtrler.anchoredPosition =
			Vector2.Lerp(_axisCtrler.anchoredPosition, _currentPos, Time.deltaTime * 2f);

		Vector2 axisPos = _axisCtrler.anchoredPosition;
        
		if (axisPos.x > _offsetRect.MaxX)
		{
			axisPos.x -= this.rectTransform.rect.width;
			_currentPos.x -= this.rectTransform.rect.width;
        }

		if (axisPos.x < _offsetRect.MinX)
		{
			axisPos.x += this.rectTransform.rect.width;
            _currentPos.x += this.rectTransform.rect.width;
		}
        
		if (axisPos.y > _offsetRect.MaxY)
		{
			axisPos.y -= this.rectTransform.rect.height;
			_currentPos.y -= this.rectTransform.rect.height;
        }

		if (axisPos.y < _offsetRect.MinY)
		{
			axisPos.y += this.rectTransform.rect.height;
            _currentPos.y += this.rectTransform.rect.height;
		}

		_axisCtrler.anchoredPosition = axisPos;
    }
    

	/// <summary>
	/// Shifts each coordinate by at most one rect size. While the axis is inside the bounds this is
	/// enough, because the largest index offset is below one full width.
	/// </summary>
	Vector2 CorrectPosition(Vector2 pos)
	{
		Vector2 newPos = new Vector2(pos.x, pos.y);
        
		if (newPos.x > _offsetRect.MaxX)
		{
			newPos.x -= this.rectTransform.rect.width;
        }

		if (newPos.x < _offsetRect.MinX)
		{
			newPos.x += this.rectTransform.rect.width;
		}
        
		if (newPos.y > _offsetRect.MaxY)
		{
			newPos.y -= this.rectTransform.rect.height;
        }

		if (newPos.y < _offsetRect.MinY)
		{
			newPos.y += this.rectTransform.rect.height;
		}

		return newPos;
    }
    

	private float _distance;
	private float _speed;
    /// <summary>
    /// Snaps the target onto a whole multiple of the spacing, so that an item settles at the center
    /// as UpdateAxis eases there.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
	    if (_direction == Direction.Horizontal)
	    {
		    // Integer division and % truncate toward zero. Example: x = 250 with spacing 100 gives
		    // 200 and remainder 50, and a positive last delta adds a cell to reach 300. Negative
		    // positions with a negative last delta step back a cell instead.
		    int remainder = (int)_currentPos.x % _offsetX;
		    int divideQuotient = (int)_currentPos.x / _offsetX;
		    _currentPos.x = divideQuotient * _offsetX;
		    if (remainder > 0 && _distance > 0)
		    {
			    _currentPos.x += _offsetX;
		    }
		    else if (remainder < 0 && _distance < 0)
		    {
			    _currentPos.x -= _offsetX;
		    }
	    }
	    else
	    {
		    int remainder = (int)_currentPos.y % _offsetY;
		    int divideQuotient = (int)_currentPos.y / _offsetY;
		    _currentPos.y = divideQuotient * _offsetY;
		    if (remainder > 0 && _distance > 0)
		    {
			    _currentPos.y += _offsetY;
		    }
		    else if (remainder < 0 && _distance < 0)
		    {
			    _currentPos.y -= _offsetY;
		    }
	    }
	    
        
    }
}
