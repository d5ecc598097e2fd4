/*
 * Help screen with no behaviour of its own, opened by its VIEW_NAME.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class UIHelpView : UIBaseView
{
    public static string VIEW_NAME = "UIHelpView";
}
