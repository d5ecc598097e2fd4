/*
 * Fills one contest entry in the list with its name, player counts, entry condition, ticket price
 * and first award. Its buttons open the detail view or the registration view for the stored
 * contest, so Refresh must run before either click.
 */
using AppCore;
using UnityEngine;
using UnityEngine.UI;

public class UIContestItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Contest/PFBContestItem";
    public Text m_labName;
    public Text m_labTotalCount;
    public Text m_labCountSingle;
    public Text m_labCondition;
    public Text m_labAward;
    public Text m_labTicketPrice;

    public Models.Contest m_Contest;

    public void Refresh(Models.Contest C)
    {
        m_Contest = C;

        m_labName.text = m_Contest.Define.DisplayName;
        m_labTotalCount.text = m_Contest.TotalPlayerCount.ToString();
        m_labCountSingle.text = string.Format(Language.ContestOpenCount, m_Contest.Define.MaxRegisterCount);

        // The condition shows the names that the division and score managers return for the
        // contest's required division exp and score.
        string division = Common.Singleton<Models.DivisionManager>.Instance.GetItem(m_Contest.Define.RegisterDivisionExp).Name;
        string rank = Common.Singleton<Models.ScoreManager>.Instance.GetItem(m_Contest.Define.RegisterScore).Name;
        m_labCondition.text = string.Format(Language.ContestCondition, rank, division);
        m_labTicketPrice.text = string.Format(Language.ContestTicketPrice, m_Contest.Define.Price, CurrencyIcon.GetText(m_Contest.Define.CurrencyType));
        // Only the first award scheme is shown, so every listed contest needs at least one scheme.
        m_labAward.text = string.Format("{0}{1}", m_Contest.Define.AwardSchemes[0].Title, m_Contest.Define.AwardSchemes[0].AwardDefine.DisplayName);
    }

    public void OnClickInfo()
    {
        var View = UIViewManager.ShowView(UIContestDetailHelpView.VIEW_NAME) as UIContestDetailHelpView;
        View.RefreshData(m_Contest);
    }

    /// <summary>
    /// The registration view receives only the definition name, not the contest object.
    /// </summary>
    public void OnClickGo()
    {
        var View = UIViewManager.ShowView(UIContestRegistView.VIEW_NAME) as UIContestRegistView;
        View.RefreshData(m_Contest.DefineName);
    }
}
