/*
 * Hosts the collection panel. It calls the panel's Init when opening starts and its Clear when
 * closing starts, so the panel's event subscription lasts only while the view is open.
 */
using Common;
using UnityEngine;

public class UICollectImageView : UIBaseView
{
    public const string VIEW_NAME = "UICollectImageView";

    public UICollectImagePanel m_CIP;

    public GameObject m_Root;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        m_CIP.Init();
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        m_CIP.Clear();
    }
}
