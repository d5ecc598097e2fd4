/*
 * Shows a fashion sprite in an Image, either for the local player through a string observer or for
 * any fashion id passed to Refresh. SetIsSelf adds Refresh as the observer's listener and starts
 * observing the local player. For the local player, OnEnable refreshes and restarts observing, and
 * OnDisable stops it. Refresh looks up the fashion's DisguiseDefine and picks its Image or Icon
 * sprite according to m_bBigImage.
 */
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using Common;
using Models;

public class Avatar : MonoBehaviour
{
    public bool m_bBigImage = true; // 默认用大图(头像框)

    [SerializeField] private Image _imgAvatar;

    [SerializeField] private StringObserver _Observer;
    public bool m_bIsSelf = false;

    public void SetIsSelf(bool bSelf)
    {
        // 玩家自己用
        m_bIsSelf = bSelf;
        if (m_bIsSelf)
        {
            _Observer.Events.AddListener(Refresh);
            _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
        }
        else
        {
            _Observer.Events.RemoveListener(Refresh);
        }
    }

    private void Awake()
    {
        // Awake applies the serialized flag, so a prefab with m_bIsSelf already set hooks up the
        // observer before its first OnEnable runs.
        SetIsSelf(m_bIsSelf);

        if (m_bIsSelf)
        {
            Refresh(Singleton<PlayerManager>.Instance.MyPlayer.Fashion);
        }
    }

    public void Refresh(string Fashion)
    {
        // A null or empty fashion hides the image without looking up a define.
        if (string.IsNullOrEmpty(Fashion))
        {
            _imgAvatar.gameObject.SetActive(false);
            return;
        }
        DisguiseDefine define = Singleton<DefineManager>.Instance.GetDefine<DisguiseDefine>(Fashion);
        if (define != null)
        {
            _imgAvatar.gameObject.SetActive(true);
            if (m_bBigImage)
            {
                _imgAvatar.sprite = SpriteAtlasHelper.GetSprite(define.SpriteAtlas, define.Image);
            }
            else
            {
                _imgAvatar.sprite = SpriteAtlasHelper.GetSprite(define.SpriteAtlas, define.Icon);
            }
        }
        else
        {
            _imgAvatar.gameObject.SetActive(false);
            Debug.LogError("Avatar Define is null!" + Fashion);
        }
    }

    private void OnEnable()
    {
        if (m_bIsSelf)
        {
            Refresh(Singleton<PlayerManager>.Instance.MyPlayer.Fashion);
            _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
        }
    }

    private void OnDisable()
    {
        if (m_bIsSelf)
        {
            _Observer.StopObserve();
        }
    }
}
