/*
 * Full-screen waiting overlay. SetEmpty switches between a normal look, with the effect visible
 * and the normal background colour, and an empty look that hides the effect and uses the empty
 * colour.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class UIWaitingView : UIBaseView
{
    public static string VIEW_NAME = "PFBWaitingView";

    public GameObject m_Effect;
    public Image m_imgBG;
    public Color m_NormalColor;
    public Color m_EmptyColor;
    
    protected override void Awake()
    {
        base.Awake();
        DoInit();
    }

    public void SetEmpty(bool bValue)
    {
        Misc.SetActive(m_Effect.gameObject, !bValue);
        if (bValue)
        {
            m_imgBG.color = m_EmptyColor;
        }
        else
        {
            m_imgBG.color = m_NormalColor;
        }
    }

    protected override void DoInit()
    {
        base.DoInit();

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
