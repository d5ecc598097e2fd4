/*
 * Shows the player's growth progress against ScoreManager's score table. UIGrowView.Refresh hands
 * each score and division item its array index and refreshes each point marker, and both score
 * items and points compare against the ScoreLevel for the player's current score. Refresh runs
 * when the view finishes opening and whenever the division panel is switched on.
 */
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIGrowPoint : MonoBehaviour
{
    public Toggle m_Toggle;
    public int Level;

    public void Refresh()
    {
        m_Toggle.interactable = false;
        var item = Singleton<ScoreManager>.Instance.GetItem(Singleton<AppCore.PlayerManager>.Instance.MyPlayer.Score);
        // Lit only when Level is strictly below ScoreLevel, so at level 2 points 0 and 1 are lit.
        m_Toggle.isOn = Level < item.ScoreLevel;
    }
}

public class UIGrowScoreItem : MonoBehaviour
{
    public Toggle m_togOK;
    public Text m_labTitle;
    public Text m_labScore;
    public Sprite[] m_sprites;
    public Image m_image;
    public Color m_NormalColor;
    public Color m_DarkColor;
    public void Refresh(int Index)
    {
        var item = Singleton<ScoreManager>.Instance.GetItem(Singleton<AppCore.PlayerManager>.Instance.MyPlayer.Score);
        m_image.sprite = m_sprites[Index];
        // Inclusive, unlike points: at ScoreLevel 2 items 0 to 2 are marked reached; Index must be
        // valid for both m_sprites and ScoreTable.
        m_togOK.isOn = Index <= item.ScoreLevel;
        // From here item is this index's table row, not the player's entry.
        item = Singleton<ScoreManager>.Instance.ScoreTable[Index];
        m_labTitle.text = item.Name;
        m_labScore.text = item.ThresholdScore.ToString("N0");
        if (m_togOK.isOn)
            m_image.color = m_NormalColor;
        else
            m_image.color = m_DarkColor;
    }
}

public class UIGrowView : UIBaseView
{
    public const string VIEW_NAME = "UIGrowView";
    public UIGrowScoreItem[] m_ScoreItem;
    public UIGrowDivisionItem[] m_DivisionItem;
    public GameObject m_pnlDivision;
    public UIGrowPoint[] m_Point;

    protected override void DoOpenComplete()
    {
        Refresh();
        base.DoOpenComplete();
    }
    public void OnClickDivision(bool Value)
    {
        Misc.SetActive(m_pnlDivision, Value);
        if (Value)
        {
            Misc.SetActive(m_pnlDivision, true);
            Refresh();
        }
    }

   
    public void Refresh()
    {
        for (int i = 0; i < m_ScoreItem.Length; i++)
        {
            m_ScoreItem[i].Refresh(i);
        }
        for (int i = 0; i < m_DivisionItem.Length; i++)
        {
            m_DivisionItem[i].Refresh(i);
        }
        for (int i = 0; i < m_Point.Length; i++)
        {
            m_Point[i].Refresh();
        }
    }
    public void OnClickDivHelp()
    {
        UIViewManager.ShowView(UIDivisionHelpView.VIEW_NAME);
    }
}
