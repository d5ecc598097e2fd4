/*
 * Contest detail help screen. Display resets the tab toggles so the first one is selected, and
 * RefreshData fills the outline, the rules and the award rows from the contest's definition.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIContestDetailHelpView : UIBaseView
{
    public static string VIEW_NAME = "UIContestDetailHelpView";

    public Text m_labOutline;
    public Text m_labRule;
    public UIContestAwardItem[] m_AwardItems;

    private Models.Contest m_Contest;

    public ToggleGroup m_TG;

    public override void Display()
    {
        base.Display();
        // All toggles are cleared first so only the first child ends up on. The group needs at
        // least one child with a Toggle.
        for (int i = 0; i < m_TG.transform.childCount; i++)
        {
            m_TG.transform.GetChild(i).GetComponent<Toggle>().isOn = false;
        }
        m_TG.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
    }

    public void RefreshData(Models.Contest C)
    {
        m_Contest = C;

        m_labOutline.text = C.Define.Resume;
        m_labRule.text = C.Define.Rule;

        // Shows one row per award scheme, up to the number of rows available. Rows past the scheme
        // count are hidden, and schemes past the row count are not shown.
        for (int i = 0; i < m_AwardItems.Length; i++)
        {
            if (i < m_Contest.Define.AwardSchemes.Length)
            {
                Misc.SetActive(m_AwardItems[i].gameObject, true);
                m_AwardItems[i].Refresh(m_Contest.Define.AwardSchemes[i], i);
            }
            else
            {
                Misc.SetActive(m_AwardItems[i].gameObject, false);
            }
        }
    }

}
