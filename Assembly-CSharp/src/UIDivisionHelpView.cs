/*
 * Help view with empty Start and Update; UIGrowView opens it by VIEW_NAME.
 */
using UnityEngine;

public class UIDivisionHelpView : UIBaseView
{
    public static string VIEW_NAME = "UIDivisionHelpView";

    void Start()
    {
    }

    void Update()
    {

    }
}
