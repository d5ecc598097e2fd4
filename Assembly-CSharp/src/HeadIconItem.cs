/*
 * Shows one selectable head icon and turns on its chosen mark when its name matches the player's
 * current HeadIcon. Init stores the name and sprite, subscribes to the StringObserver and starts
 * observing the player, so later head icon changes update the mark. OnClick raises OnChoosen with
 * the icon name.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class HeadIconItem : MonoBehaviour
{
    public const string RES_PATH = "Views/PlayerSpace/HeadIconItem"; // 去掉后缀名





    [SerializeField]
    private Image headIconw; // 显示头像的img

    [SerializeField]
    private Image choosenMark; // 选中标记

    [SerializeField]
    private StringObserver _headIconObserver;

    private string iconName; // icon名字
    internal event System.Action<string> OnChoosen;

    internal void Init(string name, Sprite sprite)
    {
        iconName = name;
        var player = Singleton<PlayerManager>.Instance.MyPlayer;

        // Each Init call adds another listener, so call Init once per item.
        _headIconObserver.Events.AddListener(CustomConfig_OnHeadIconChanged);
        _headIconObserver.StartObserve(player);

        IsChoosen = iconName == player.HeadIcon;

        headIconw.sprite = sprite;
    }

    private void CustomConfig_OnHeadIconChanged(string name)
    {
        IsChoosen = iconName == name;
    }

    private bool IsChoosen
    {
        set { choosenMark.enabled = value; }
    }

    /// <summary>
    /// 点击头像
    /// </summary>
    public void OnClick()
    {
        OnChoosen?.Invoke(iconName);
    }
}
