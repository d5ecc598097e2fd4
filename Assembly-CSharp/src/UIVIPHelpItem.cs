/*
 * Fills one row of the VIP level help table from a VipUpPreviewItem. It writes the three numeric
 * fields as text and copies the three text fields unchanged.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIVIPHelpItem : MonoBehaviour
{
    public static string RES_NAME = "Views/VIP/UIVIPHelpItem";

    public Text m_Level;
    public Text m_ThresholdGrowth;
    public Text m_DailyDiamond;
    public Text m_Award1;
    public Text m_Award2;
    public Text m_Service;

    public void Refresh(VipUpPreviewItem Define)
    {

        // Numbers are written with ToString and no formatting.
        m_Level.text = Define.Level.ToString();
        m_ThresholdGrowth.text = Define.ThresholdGrowth.ToString();
        m_DailyDiamond.text = Define.DailyDiamond.ToString();
        m_Award1.text = Define.Award1;
        m_Award2.text = Define.Award2;
        m_Service.text = Define.Service;
    }
}
