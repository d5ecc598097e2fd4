/*
 * Fills a scroll view with one pooled HeadFrameItem per head-frame define whose icon is in the
 * head-icon sprite atlas, and opens the info panel for whichever frame is clicked. Show clears and
 * rebuilds the list each time. Clearing unhooks OnChosen and calls UnInit on each item before it
 * returns to the pool, so recycled items don't call back into this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using Common;
using AppCore;
using Models;

public class UIHeadFramePnl : MonoBehaviour
{
	[SerializeField]
	private ScrollRect _scrollRect;

	[SerializeField]
	private UIHeadFrameInfoPnl _uiHeadFrameInfoPnl;

	public void Show()
	{
		ClearHeadFrames();

		var spriteAtlas = SpriteAtlasHelper.GetSpriteAtlas("SpriteAtlas/PlayerHeadIcon");

		Singleton<DefineManager>.Instance
			.ForeachDefines<HeadFrameDefine>((define) =>{
				CreateHeadFrameItem(define.Name, spriteAtlas, define.Icon);
				return true;
			});
	}

	public void Close()
	{
		_uiHeadFrameInfoPnl.Close();
	}

	private void CreateHeadFrameItem(string defineName, SpriteAtlas spriteAtlas, string iconName)
	{
		var sprite = spriteAtlas.GetSprite(iconName);
		if(sprite != null)
		{
			// Pooled objects may have been used before, so each one is reparented under content
			// with its position and scale reset.
			var gameObject = AppCore.Common.GameObjectPool.Allocate(HeadFrameItem.RES_PATH, null, true);
			var item = gameObject.GetComponent<HeadFrameItem>();
			item.Init(defineName, sprite);
			item.OnChosen += Item_OnChosen;
			item.transform.SetParent(_scrollRect.content);
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			Misc.SetActive(item, true);
		}
		else
		{
			// With a missing sprite, only an error is logged. No tile is made, so that frame is
			// absent from the list.
			Debug.LogError("头像框图片为NULL," + iconName);
		}
	}

	void Item_OnChosen(string defineName)
	{
		// The info panel is refreshed for the chosen frame before it is shown.
		_uiHeadFrameInfoPnl.Refresh(defineName);
		_uiHeadFrameInfoPnl.Show();
	}

	private void ClearHeadFrames()
	{
		// 清除
		while(_scrollRect.content.childCount > 0)
		{
			// The loop always takes child 0 until content is empty, so it relies on
			// GameObjectPool.Free taking each child out of content.
			var child = _scrollRect.content.GetChild(0);
			var headFrameItem = child.GetComponent<HeadFrameItem>();
			headFrameItem.OnChosen -= Item_OnChosen;
			headFrameItem.UnInit();
			AppCore.Common.GameObjectPool.Free(child.gameObject);
		}
	}
}
