/*
 * Fills one like-reward row from a HeadFrameDefine. It shows the frame icon from the head-icon
 * atlas and the like count needed to earn it. It shows one of two status texts by comparing the
 * player's like count with that threshold.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

using AppCore;
using Common;

public class UILikeAwardItem : MonoBehaviour
{
    public const string RES_PATH = "Views/PlayerSpace/PFBLikeAwardItem";

    public Text m_labLikeCount;
    public Image m_imgIcon;
    public Text m_labState;

    public void Refresh(HeadFrameDefine define)
    {
        Sprite sprite = SpriteAtlasHelper.GetSpriteAtlas("SpriteAtlas/PlayerHeadIcon").GetSprite(define.Icon);
        m_imgIcon.sprite = sprite;

        m_labLikeCount.text = define.LikeCount.ToString();

        Player player = PlayerManager.Instance.MyPlayer;
        // Example: 5 likes against a threshold of 10 shows the not-enough text; exactly 10 or more
        // shows the got text.
        if (player.LikeCount<define.LikeCount)
        {
            m_labState.text = Language.LikeNotEnough;
        }
        else
        {
            m_labState.text = Language.Got;
        }
    }
}
