/*
 * Lists contests open for registration. Opening subscribes to the contest manager's result event
 * and requests challenge contests, showing a waiting overlay if the request starts with code 0.
 * The reply hides the overlay and, on success, rebuilds the list. Closing unsubscribes.
 */
using AppCore;
using UnityEngine;
using UnityEngine.UI;

public class UIContestListView : UIBaseView
{
    public const string VIEW_NAME = "UIContestListView";
    public GameObject m_ItemRoot;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        Common.Singleton<ContestManager>.Instance.OnGetRegisteringContests += OnGetRegisteringContests;
        var ErrorCode = Common.Singleton<ContestManager>.Instance.GetRegisteringContests(Models.ContestType.Challenge);
        HintUtility.ShowHintAtErrorCode(ErrorCode);
        if (ErrorCode == 0)
        {
            Waiting.Show();
        }
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        Common.Singleton<ContestManager>.Instance.OnGetRegisteringContests -= OnGetRegisteringContests;
    }

    private void OnGetRegisteringContests(ContestManager arg1, int ErrorCode)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(ErrorCode);
        if (ErrorCode == 0)
        {
            RefreshData();
        }
    }

    /// <summary>
    /// Returns every existing row to the pool. It then allocates one pooled UIContestItem per
    /// registering contest, parents it under m_ItemRoot, and resets it to unit scale and zero local
    /// position.
    /// </summary>
    public void RefreshData()
    {
        // The loop ends only when the root has no children, so it depends on Free taking the child
        // out of m_ItemRoot.
        while (true)
        {
            if (m_ItemRoot.transform.childCount > 0)
            {
                AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
            }
            else
            {
                break;
            }
        }

        for (int i = 0; i < Common.Singleton<ContestManager>.Instance.RegisteringContests.Count; i++)
        {
            var CellView = AppCore.Common.GameObjectPool.Allocate(UIContestItem.RES_NAME).GetComponent<UIContestItem>();
            CellView.gameObject.SetActive(true);
            CellView.Refresh(Common.Singleton<ContestManager>.Instance.RegisteringContests[i]);
            // Scale and position are set after SetParent so that each row ends at unit scale at
            // the root's origin.
            CellView.transform.SetParent(m_ItemRoot.transform);
            CellView.transform.localScale = Vector3.one;
            CellView.transform.localPosition = Vector3.zero;
        }
    }

    public void OnClickHelp()
    {
        UIViewManager.ShowView(UIContestHelpView.VIEW_NAME);
    }

}
