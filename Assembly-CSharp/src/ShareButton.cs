/*
 * Button handler that opens the crop-screen view with the shared text from Language.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour
{
    public void OnClick()
    {
        UICropScreenView.ShowCropScreenView( Language.ShareContent);
    }
}
