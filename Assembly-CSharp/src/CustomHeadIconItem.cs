/*
 * Shows one tile in the custom head-icon grid: either a player photo, fetched by its small-image
 * file name through ImageController, or, when given null, an add tile that leads to the photo
 * page. For a photo, Init subscribes to the image controller's success and fail events and to a
 * head-icon observer on the local player, and UnInit removes the image events and stops the
 * observer before the tile is reused. The chosen mark is on while the player's head-icon string
 * equals the photo's head-icon form.
 */
using UnityEngine;
using UnityEngine.UI;

using AppCore;
using AppCore.Controllers;
using Models;
using Common;

public class CustomHeadIconItem : MonoBehaviour
{
	public const string RES_PATH = "Views/PlayerSpace/CustomHeadIconItem";

	[SerializeField]
	private RawImage m_RawImage = null;

	[SerializeField]
	private UIWatiItem m_Wait = null;

	[SerializeField]
	private Image chosenMark = null;

	Photo _photo;

	Texture2D m_Texure = null;

	string _fileName;

	[SerializeField]
	private StringObserver _headIconObserver = null;

	[SerializeField]
	private Image _add = null;

	/// <summary>
	/// A null photo shows only the add image and skips every subscription, so UnInit also does
	/// nothing for it.
	/// </summary>
	public void Init(Photo photo)
	{
		_photo = photo;
		_add.gameObject.SetActive(photo == null);
		Misc.SetActive(m_Wait.gameObject, photo != null);
		if(photo != null)
		{
			_fileName = Singleton<ImageController>.Instance.GetSmallImageName(photo.ImageName);

			// The image events carry replies for every requester, so both handlers filter on
			// _fileName. Subscribing before GetImage means a reply raised during that call is
			// still caught.
			Singleton<ImageController>.Instance.OnGetImageSuccess += OnGetImageSuccess;
			Singleton<ImageController>.Instance.OnGetImageFail += OnGetImageFail;
			Singleton<ImageController>.Instance.GetImage(_fileName);

			var player = Singleton<PlayerManager>.Instance.MyPlayer;
			_headIconObserver.Events.AddListener(CustomConfig_OnHeadIconChanged);
			_headIconObserver.StartObserve(player);
			this.IsChosen = HeadIconHelper.MakePhotoHeadIcon(photo.ImageName) == player.HeadIcon;
		}
	}

	public void UnInit()
	{
		if(_photo != null)
		{
			Singleton<ImageController>.Instance.OnGetImageSuccess -= OnGetImageSuccess;
			Singleton<ImageController>.Instance.OnGetImageFail -= OnGetImageFail;
			_headIconObserver.StopObserve();
		}
	}

	void CustomConfig_OnHeadIconChanged(string defineName)
	{
		this.IsChosen = HeadIconHelper.MakePhotoHeadIcon(_photo.ImageName) == defineName;
	}

	private bool IsChosen
	{
		set
		{
			chosenMark.enabled = value;
		}
	}

	private void OnGetImageFail(ImageController arg1, string fileName)
	{
		if(fileName == _fileName)
		{
			Misc.SetActive(m_Wait.gameObject, false);
			HintUtility.ShowHint(string.Format(Language.DownladFileFail, fileName));
		}
	}

	private void OnGetImageSuccess(ImageController arg1, string fileName, byte[] arg3)
	{
		if(fileName == _fileName)
		{
			Misc.SetActive(m_Wait.gameObject, false);
			Misc.SetActive(m_RawImage.gameObject, true);

			// The texture is created once and then reused. LoadImage resizes it to the decoded
			// image, so 200x200 is only a starting size.
			if(m_Texure == null)
			{
				m_Texure = new Texture2D(200, 200);
			}
			m_Texure.LoadImage(arg3);
			m_RawImage.texture = m_Texure;
		}
	}

	public void OnClick()
	{
		if(_photo != null)
		{
			// Code 0 means the request went out and its result comes later, so a waiting overlay
			// covers the wait. Any other code is shown as an error hint.
			int code = Singleton<HeadIconManager>.Instance.UsePhotoHeadIcon(_photo.Id);
			if(code == 0)
			{
				Waiting.Show();
			}
			else
			{
				HintUtility.ShowHintAtErrorCode(code);
			}
		}
		else
		{
			// The add tile closes the head-icon picker and switches the player space view to its
			// photo tab.
			UIViewManager.HidView(UISetHeadIconView.VIEW_NAME);
			var view = UIViewManager.ShowView("UIPlayerSpaceView");
			view.CustomAction("togPhoto");
		}
	}
}
