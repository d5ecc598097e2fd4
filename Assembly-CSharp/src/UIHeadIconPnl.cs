/*
 * Builds the two head-icon grids. Built-in icons come from defines and the head-icon sprite atlas,
 * and custom photo icons come once PhotoManager answers a photo request. Init and UnInit bind
 * OnGetPhotos, so Init must run before Show for the custom grid to fill. Show clears both grids,
 * fills the built-in one at once, and asks for photos. OnGetPhotos then rebuilds only the custom
 * grid with reviewed photos, highest id first, followed by an add tile.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using Common;
using AppCore;
using AppCore.Utility;
using Models;
public class UIHeadIconPnl : MonoBehaviour
{
	[SerializeField]
	private ScrollRect _systemHeadIconScrollRect;

	[SerializeField]
	private ScrollRect _customHeadIconScrollRect;

	public void Init()
	{
		Singleton<PhotoManager>.Instance.OnGetPhotos += OnGetPhotos;
	}

	public void UnInit()
	{
		Singleton<PhotoManager>.Instance.OnGetPhotos -= OnGetPhotos;
	}

	public void Show()
	{
		Clear();

		var spriteAtlas = SpriteAtlasHelper.GetSpriteAtlas("SpriteAtlas/PlayerHeadIcon");

		Singleton<DefineManager>.Instance
			.ForeachDefines<HeadIconDefine>((define)=>{
				CreateSysHeadIconItem(define.Name, spriteAtlas, define.Icon);
				return true;
			});

		// The hint call gets the code in both outcomes. Only on 0 does a waiting overlay appear,
		// and OnGetPhotos hides it when the reply comes.
		var errorCode = Singleton<PhotoManager>.Instance.GetPhotos(PlayerManager.MyUserId);
		HintUtility.ShowHintAtErrorCode(errorCode);
		if(errorCode == 0)
		{
			Waiting.Show();
			return;
		}
	}

	private void OnGetPhotos(PhotoManager arg1, int code)
	{
		// The overlay is hidden before the code is checked, so a failed reply also clears it.
		Waiting.Hide();
		HintUtility.ShowHintAtErrorCode(code);
		if(code == 0)
		{
			ClearCustom();

			var photos = ListPool<Photo>.Instance.Rent();
			foreach(var (id, photo) in Singleton<PhotoManager>.Instance.Photos)
			{
				// Only photos in the Reviewed state get a tile; others are left out.
				if(photo.ImageState == ImageState.Reviewed)
				{
					photos.Add(photo);
				}
			}

			// Sorted by Id in descending order, so ids 7, 3, 12 become 12, 7, 3.
			photos.Sort((x, y) => y.Id.CompareTo(x.Id));

			foreach(var photo in photos)
			{
				CreateCustomHeadIconItem(photo);
			}

			// A null photo makes the add tile, placed after all photos, so even with no reviewed
			// photos the grid holds that one tile.
			CreateCustomHeadIconItem(null);
		}
	}

	private void CreateSysHeadIconItem(string defineName, SpriteAtlas spriteAtlas, string iconName)
	{
		var sprite = spriteAtlas.GetSprite(iconName);
		// A define whose icon isn't in the atlas gets no tile, and nothing is logged.
		if(sprite != null)
		{
			var gameObject = AppCore.Common.GameObjectPool.Allocate(SystemHeadIconItem.RES_PATH, null, true);
			var item = gameObject.GetComponent<SystemHeadIconItem>();
			item.Init(defineName, sprite);
			item.transform.SetParent(_systemHeadIconScrollRect.content);
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			Misc.SetActive(item, true);
		}
	}

	/// <summary>
	/// Custom tiles need no atlas sprite because CustomHeadIconItem loads its own picture.
	/// </summary>
	private void CreateCustomHeadIconItem(Photo photo)
	{
		var gameObject = AppCore.Common.GameObjectPool.Allocate(CustomHeadIconItem.RES_PATH, null, true);
		var item = gameObject.GetComponent<CustomHeadIconItem>();

		item.Init(photo);
		item.transform.SetParent(_customHeadIconScrollRect.content);
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale = Vector3.one;
	}

	private void Clear()
	{
		// 清除
		while(_systemHeadIconScrollRect.content.childCount > 0)
		{
			var child = _systemHeadIconScrollRect.content.GetChild(0);
			child.GetComponent<SystemHeadIconItem>().UnInit();
			AppCore.Common.GameObjectPool.Free(child.gameObject);
		}

		ClearCustom();
	}

	private void ClearCustom()
	{
		// 清除
		while(_customHeadIconScrollRect.content.childCount > 0)
		{
			var child = _customHeadIconScrollRect.content.GetChild(0);
			child.GetComponent<CustomHeadIconItem>().UnInit();
			AppCore.Common.GameObjectPool.Free(child.gameObject);
		}
	}
}
