/*
 * Shows one field-guide entry. Refresh writes its description, name and atlas icon, keeps the
 * video path for OnClickPlay to open in a video dialog, and hooks the embedded player so that it
 * plays as soon as preparation completes.
 */
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class UIPVEHelpItem : MonoBehaviour
{
	public static string RES_NAME = "Views/PVEMap/PFBPVEHelpItem";
	public Image m_ImgIcon;
    public Text m_labName;
    public Text m_labDesc;
    public VideoPlayer m_Player;
    private string m_Url;

    public void Refresh(LineCellFieldGuide Define)
    {
        m_labDesc.text = Define.Description;
        m_labName.text = Define.DisplayName;
	    m_ImgIcon.sprite = SpriteAtlasHelper.GetSprite(Define.SpriteAtlas, Define.Icon);
	    m_Url = Define.Video;
        // The video player renders to the main camera.
        m_Player.targetCamera = Camera.main;
        m_Player.prepareCompleted += M_VP_prepareCompleted;
    }

    private void M_VP_prepareCompleted(VideoPlayer source)
    {
        source.Play();
    }

    public void OnClickPlay()
    {
        UIVideoDialogView.ShowVideoDialog(m_labName.text, m_Url);
    }
}
