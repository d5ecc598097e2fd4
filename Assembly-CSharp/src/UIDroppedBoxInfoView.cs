/*
 * Popup that shows a dropped box's icon and display name, taken from the BoxDefine passed as its
 * parameter.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIDroppedBoxInfoView : UIBaseView
{
    public const string VIEW_NAME = "UIDroppedBoxInfoView";

    [SerializeField] private Image _boxIcon;
    [SerializeField] private Text _boxDisplayName;

    public override void CustomAction(object param)
    {
        var box = (BoxDefine) param;

        _boxIcon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Common", box.Icon);
        _boxDisplayName.text = box.DisplayName;
    }

    private void Update()
    {
        // Any left mouse press closes it.
        if (Input.GetMouseButtonDown(0))
            Close();
    }
}
