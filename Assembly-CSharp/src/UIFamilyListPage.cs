/*
 * Runs the family search page: searching, joining one or all results, opening the invitation view
 * and creating a family. Init subscribes three FamilyManager result events and starts a default
 * search, and Clear removes the same handlers, so each Init needs a matching Clear. Button
 * handlers send a request, show any error code and show Waiting on success. The matching event
 * handler hides Waiting, and a search result rebuilds the rows from FamilyManager.SearchResults.
 */
using UnityEngine;
using UnityEngine.UI;

using Common;
using Models;
using AppCore;

public class UIFamilyListPage : MonoBehaviour
{
    public GameObject m_ItemRoot;
    public InputField m_labSearch;

    public void OnClickSearch()
    {
        // An empty query is refused here with a hint. Only OnClickRefresh searches with an empty
        // string.
        if (!string.IsNullOrEmpty(m_labSearch.text))
        {
            int result = Singleton<FamilyManager>.Instance.SearchFamilies(m_labSearch.text);
            HintUtility.ShowHintAtErrorCode(result);
            if (result == (int)ErrorCode.Success)
            {
                Waiting.Show();
            }
        }
        else
        {
            HintUtility.ShowHint(Language.FindCantBeEmpty);
        }
    }

    public void OnClickInvite()
    {
        UIViewManager.ShowView(UIFamilyInvitedView.VIEW_NAME);
    }

    public void OnClickJoinAll()
    {
        int result = Singleton<FamilyManager>.Instance.BatchJoinFamiliesBySearchResults();
        HintUtility.ShowHintAtErrorCode(result);
        if (result == (int)ErrorCode.Success)
        {
            Waiting.Show();
        }
    }

    public void OnClickRefresh()
    {
        // Skips the search when the player already has a family, which also keeps Init from
        // searching in that case.
        if (Singleton<FamilyManager>.Instance.MyFamily != null)
        {
            return;
        }
        int result = Singleton<FamilyManager>.Instance.SearchFamilies("");
        HintUtility.ShowHintAtErrorCode(result);
        if (result == (int)ErrorCode.Success)
        {
            Waiting.Show();
        }
    }
    public void Init()
    {
        Singleton<FamilyManager>.Instance.OnSearchFamilies += OnSearchFamilies;
        Singleton<FamilyManager>.Instance.OnBatchJoinFamilies += OnBatchJoinFamilies;
        Singleton<FamilyManager>.Instance.OnJoinFamily += OnJoinFamily;
        OnClickRefresh();
    }

    public void Clear()
    {
        Singleton<FamilyManager>.Instance.OnSearchFamilies -= OnSearchFamilies;
        Singleton<FamilyManager>.Instance.OnBatchJoinFamilies -= OnBatchJoinFamilies;
        Singleton<FamilyManager>.Instance.OnJoinFamily -= OnJoinFamily;
    }

    void OnJoinFamily(FamilyManager arg1, int Error)
    {
        HintUtility.ShowHintAtErrorCode(Error);
        Waiting.Hide();
        if (Error == (int)ErrorCode.Success)
        {
            HintUtility.ShowHint(Language.JoinFamilySuccess);
        }
    }

    void OnBatchJoinFamilies(FamilyManager arg1, int Error)
    {
        HintUtility.ShowHintAtErrorCode(Error);
        Waiting.Hide();
        if (Error == (int)ErrorCode.Success)
        {
            HintUtility.ShowHint(Language.JoinFamilySuccess);
        }
    }

    void OnSearchFamilies(FamilyManager arg1, int Error)
    {
        HintUtility.ShowHintAtErrorCode(Error);
        Waiting.Hide();
        // The rows are rebuilt even on error. An empty SearchResults adds a not-found hint after
        // the error hint.
        Refresh();
        if (Singleton<FamilyManager>.Instance.SearchResults.Count == 0)
        {
            HintUtility.ShowHint(Language.NotFoundEligibleFamilies);
        }
    }

    public void Refresh()
    {
        // Every old row goes back to the pool first, and the loop ends only once Free has taken
        // the child off m_ItemRoot.
        while (m_ItemRoot.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }
        for (int i = 0; i < Singleton<FamilyManager>.Instance.SearchResults.Count; i++)
        {
            UIFamilyListItem item = AppCore.Common.GameObjectPool.Allocate(UIFamilyListItem.RES_NAME).GetComponent<UIFamilyListItem>();
            item.gameObject.SetActive(true);
            item.Refresh(Singleton<FamilyManager>.Instance.SearchResults[i]);
            item.transform.SetParent(m_ItemRoot.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }
    }

    public void OnClickCreateFamily()
    {
        // The creation cost is read from the Misc.json config and formatted into the dialog's hint
        // text.
        Models.Misc Misc = Common.Singleton<Common.ConfigManager>.Instance.Get<Models.Misc>("Misc.json");
        var CostHint = string.Format(Language.CreateFamilyHint, Misc.CreateFamilyCost.ToString());
        UIInputDialogView.ShowDialog(Language.CreateFamily, CostHint, (bool ok, string text) =>
        {
            // Cancelling sends nothing. On confirm the entered text is logged and sent as the new
            // family's name.
            if (ok)
            {
                Debug.Log(text);
                int result = Singleton<FamilyManager>.Instance.CreateFamily(text);
                HintUtility.ShowHintAtErrorCode(result);
                if (result == (int)ErrorCode.Success)
                {
                    Waiting.Show();
                }
            }
            return;
        }, 7);
    }
}
