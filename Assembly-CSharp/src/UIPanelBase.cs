using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each type names the panel its window sits under. Normal is 0, the default.
/// </summary>
public enum UIFormType
{
    Normal,//普通面板，显示在UIPanel下
    Fixed,//固定面板，显示在FixedPanel下
    PopUp,//弹出面板，显示在PopUpPanel下
    Guide,//引导层，显示在GuildeUI下
    Top,//顶层面板，显示在TopPanel下
}

public enum UIRelatingLayer
{
    None, //无关联层
    Lobby_Affiliate, //依附层
}

/// <summary>
/// 窗体类
/// </summary>
[Serializable]
public struct UIType
{
    /// <summary>
    /// 窗体显示类型 
    /// </summary>
    [SerializeField]
    public UIFormType UIForms_Type;

    /// <summary>
    /// 窗体显示类型
    /// </summary>
    [SerializeField]
    public UIFormShowMode UIForms_ShowMode;

    /// <summary>
    /// 窗体关联层
    /// </summary>
    [SerializeField]
    public UIRelatingLayer UIForm_RelatingLayer;

    /// <summary>
    /// In a default-constructed UIType this array is null, not empty.
    /// </summary>
    [SerializeField]
    public string[] RelevancyViews;
}
