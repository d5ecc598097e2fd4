/*
 * Screenshot sharing screen. Opening shows the frame panel, subscribes to the image saver, and
 * draws a QR code for a share URL. When opening completes, the preview gets a fresh crop texture
 * and the view switches to the preview panel. Save and share both write the preview as a JPEG to
 * the same file under persistent data and pass the path on. Closing unsubscribes from the saver.
 */
using AppCore;
using UnityEngine;
using UnityEngine.UI;

public class UICropScreenView : UIBaseView
{
    public const string VIEW_NAME = "UICropScreenView";

    public CropTextureHandler m_CropTexteure;
    public RawImage m_imgPreview;
    public GameObject m_pnlFrame;
    public GameObject m_pnlPreview;

    public Text m_labShareText;

    [SerializeField]
    private Image _imgQRCode;
    /// <summary>
    /// 刷新二维码
    /// </summary>
    /// <param name="text"></param>
    public void RefreshQRCode(string text)
    {
        // The sprite is made from the texture before its pixels are written. It shows the code
        // once Apply uploads them at the end.
        Texture2D QRCodeTexture = new Texture2D(270, 270);
        _imgQRCode.sprite = Sprite.Create(QRCodeTexture, new Rect(0, 0, 270, 270), new Vector2(0.5f, 0.5f));

        // 编码格式
        var writer = new ZXing.MultiFormatWriter();
        // The code is requested at the size of the image's main texture, which is the 270 by 270
        // texture just assigned.
        ZXing.Common.BitMatrix matrix = writer.encode(text, ZXing.BarcodeFormat.QR_CODE,
            _imgQRCode.mainTexture.width,
            _imgQRCode.mainTexture.height);

        // 获取矩阵高度和宽度
        int height = matrix.Height;
        int width = matrix.Height;
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // Set cells become black pixels and unset cells white.
                var value = matrix[y, x];
                QRCodeTexture.SetPixel(x, y, value ? Color.black : Color.white);
            }
        }
        QRCodeTexture.Apply();
    }

    /// <summary>
    /// Opens the view and sets the text that OnClickShare later sends with the image.
    /// </summary>
    public static void ShowCropScreenView(string ShareText)
    {
        UICropScreenView view = UIViewManager.ShowView(VIEW_NAME) as UICropScreenView;
        view.m_labShareText.text = ShareText;
    }

    public void SetShareText(string ShareText)
    {
    }

    public override void Display()
    {
        base.Display();
    }

    /// <summary>
    /// A failed save shows no hint.
    /// </summary>
    private void OnSave(IImageSaver sender, bool success)
    {
        if (success)
        {
            HintUtility.ShowHint(Language.SaveSuccess);
        }
    }

    public void OnClickSave()
    {
        Texture2D texture2D = m_imgPreview.texture as Texture2D;
        // The preview is encoded at JPEG quality 50 out of 100.
        byte[] bytes = texture2D.EncodeToJPG(50);

        // Every save overwrites the same screenshot.jpg file that OnClickShare also writes.
        string savePath = Application.persistentDataPath + "/screenshot.jpg";
        System.IO.File.WriteAllBytes(savePath, bytes);

        ImageSaver.Instance.Save(savePath, ImageMimeTypes.Jpeg);
    }

    public void OnClickShare()
    {
        Texture2D texture2D = m_imgPreview.texture as Texture2D;
        byte[] bytes = texture2D.EncodeToJPG(50);

        //存图片
        string savePath = Application.persistentDataPath + "/screenshot.jpg";
        System.IO.File.WriteAllBytes(savePath, bytes);

        Sharer.Instance.Share(savePath, m_labShareText.text);
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Misc.SetActive(m_pnlFrame, true);
        Misc.SetActive(m_pnlPreview, false);
        ImageSaver.Instance.OnSave += OnSave;

        string ShareUrl = Common.Singleton<ShareManager>.Instance.MakeShareUrl(ShareType.Normal);
        RefreshQRCode(ShareUrl);
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        
        // The previous crop texture is destroyed before the new one replaces it, so reopening does
        // not leave old textures in memory.
        if (m_imgPreview.texture != null)
        {
            Destroy(m_imgPreview.texture);
        }
        
        m_imgPreview.texture = m_CropTexteure.GetCropTexture();

        Misc.SetActive(m_pnlFrame, false);
        Misc.SetActive(m_pnlPreview, true);
    }

    protected override void DoCloseStart()
    {
        ImageSaver.Instance.OnSave -= OnSave;
        base.DoCloseStart();
    }
}
