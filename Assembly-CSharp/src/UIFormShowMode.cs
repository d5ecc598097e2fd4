/// <summary>
/// Values are implicit and Normal is 0, so reordering the members changes their numbers.
/// </summary>
public enum UIFormShowMode
{
    Normal, //普通显示窗口
    ReverseChange, //反向切换窗口
    HideOther, //隐藏其他且创建全屏玩家
    HideRelatingLayer //隐藏关联层
}
