/*
 * One selectable head-frame tile shows the frame sprite and a lock mark when the local player
 * doesn't own the frame or it has expired. It also shows a chosen mark while the observed string
 * equals this define name, compared against the player's HeadFrame at Init. A click raises
 * OnChosen with the define name and does not apply the frame here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Models;
using AppCore;
using Common;
using Network;

public class HeadFrameItem : MonoBehaviour
{
	public const string RES_PATH = "Views/PlayerSpace/HeadFrameItem";

	[SerializeField]
	private Image headIcon = null;

	[SerializeField]
	private Image chosenMark = null;

	[SerializeField]
	private Image lockMark = null;

	[SerializeField]//头像引用
	private StringObserver _headIconObserver = null;

	private string _defineName;

	internal void Init(string defineName, Sprite sprite)
	{
		_defineName = defineName;

		var player = Singleton<PlayerManager>.Instance.MyPlayer;
		_headIconObserver.Events.AddListener(CustomConfig_OnHeadIconChanged);
		_headIconObserver.StartObserve(player);

		// A frame is locked when it is missing from the player's HeadFrames or when it is present
		// but expired.
		if(player.HeadFrames.TryGetValue(defineName, out var headFrame))
		{
			lockMark.enabled = headFrame.IsExpired;
		}
		else
		{
			// 没有的
			lockMark.enabled = true;
		}

		this.IsChosen = _defineName == player.HeadFrame;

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

	/// <summary>
	/// The listener decides what a choice means. With no subscriber, the click does nothing.
	/// </summary>
	public void OnClick()
	{
		OnChosen?.Invoke(_defineName);
	}

	public event Action<string> OnChosen;
}
