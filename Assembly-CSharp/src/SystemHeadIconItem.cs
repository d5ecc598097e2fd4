/*
 * One tile for a built-in head icon. Init records the define name, sets its sprite, and marks the
 * tile chosen while the observed head-icon string on the local player equals that name. A click
 * asks HeadIconManager to apply the icon, and UnInit stops the observer before the tile goes back
 * to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

using Models;
using AppCore;
using Common;

public class SystemHeadIconItem : MonoBehaviour
{
	public const string RES_PATH = "Views/PlayerSpace/SystemHeadIconItem";

	[SerializeField]
	private Image headIcon = null;

	[SerializeField]
	private Image chosenMark = null;

	[SerializeField]//头像引用
	private StringObserver _headIconObserver = null;

	private string _defineName;

	public void Init(string defineName, Sprite sprite)
	{
		_defineName = defineName;

		var player = Singleton<PlayerManager>.Instance.MyPlayer;
		_headIconObserver.Events.AddListener(CustomConfig_OnHeadIconChanged);
		_headIconObserver.StartObserve(player);
		this.IsChosen = _defineName == player.HeadIcon;
		
		headIcon.sprite = sprite;
	}

	public void UnInit()
	{
		_headIconObserver.StopObserve();
	}

	void CustomConfig_OnHeadIconChanged(string defineName)
	{
		this.IsChosen = _defineName == defineName;
	}

	private bool IsChosen
	{
		set 
		{
			chosenMark.enabled = value;
		}
	}

	public void OnClick()
	{
		// Code 0 means the request was sent and the reply is pending, so a waiting overlay is
		// shown. A nonzero code becomes an error hint.
		int code = Singleton<HeadIconManager>.Instance.UseBuiltinHeadIcon(_defineName);
		if(code == 0)
		{
			Waiting.Show();
		}
		else
		{
			HintUtility.ShowHintAtErrorCode(code);
		}
	}
}
