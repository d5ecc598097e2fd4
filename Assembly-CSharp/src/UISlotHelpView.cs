using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A help view that adds nothing beyond its view name.
/// </summary>
public class UISlotHelpView : UIBaseView
{
    public UISlotHelpView() { }

    public static string VIEW_NAME = "UISlotHelpView";
}
