/*
 * Popup announcing a newly acquired role or fashion. ShowGotAvatarView opens the view and fills it
 * from a goods definition: big image, name, a "new" label and a count. The count covers owned
 * disguises of the matching kind, found by walking the player's disguise collection. The share
 * button opens a crop-screen view with the share text.
 */
using System;
using AppCore;
using Models;
using UnityEngine.UI;

public class UIGotAvatarView : UIBaseView
{
    public const string VIEW_NAME = "UIGotAvatarView";
    public Image m_imgAvatar;
    public Text m_labNew;
    public Text m_labName;
    public Text m_labFasionCount;

    public static void ShowGotAvatarView(GoodsDefine Define)
    {
        (UIViewManager.ShowView(VIEW_NAME) as UIGotAvatarView).Refresh(Define);
    }


    public void Refresh(GoodsDefine Define)
    {
        m_imgAvatar.sprite = SpriteAtlasHelper.GetSprite(Define.SpriteAtlas, Define.BigImage);
        m_labName.text = Define.DisplayName;

        // IsRole picks the role wording; any other goods use the fashion wording and count.
        var isRole = UIShopView.IsRole(Define);

        var player = PlayerManager.Instance.MyPlayer;
        int RoleCount = 0;
        int FacionCount = 0;
        foreach (var item in player.Disguises)
        {
            if (item.Value.Type == DisguiseType.Fashion)
            {
                FacionCount++;
            }
            if (item.Value.Type == DisguiseType.Role)
            {
                RoleCount++;
            }
        }


        if (isRole)
        {
            m_labNew.text = Language.NewRole;
            m_labFasionCount.text = string.Format(Language.RoleCount, RoleCount);
        }
        else
        {
            m_labNew.text = Language.NewFasion;
            m_labFasionCount.text = string.Format(Language.FasionCount, FacionCount);
        }
    }

    public void OnClickShare()
    {
        UICropScreenView.ShowCropScreenView(Language.ShareContent);
    }
}
