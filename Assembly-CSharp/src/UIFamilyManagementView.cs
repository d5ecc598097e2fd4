/*
 * Manages the player's own family through three toggle tabs: members, join requests and logs. The
 * tabs share one scroll list of pooled rows. Each tab handler returns the old rows with ClearRows
 * and then adds one row per entry from FamilyManager.MyFamily, using that tab's prefab path.
 * DoOpenComplete fills whichever tab is on, and while the requests tab is shown, requests added
 * later are appended. A successful leave closes the view.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Common;
using AppCore;
using Models;
using UnityEngine.Events;

public class UIFamilyManagementView : UIBaseView
{
    public const string VIEW_NAME = "UIFamilyManagementView";
    public const string Member = "Member";

    [SerializeField]
    private string _familyMemberRowResPath;
    [SerializeField]
    private string _familyJoinReqResPath;
    [SerializeField]
    private string _familyLogResPath;

    [SerializeField]
    private ScrollRect _scrollView;
    [SerializeField]
    private Toggle[] _btns;

    public override void CustomAction(string param)
    {
        // Turns all tabs off, then turns on only the first toggle whose name equals param. With no
        // match, none is turned on.
        foreach (var btn in _btns)
        {
            btn.isOn = false;
        }
        foreach (var btn in _btns)
        {
            if (btn.name == param)
            {
                btn.isOn = true;
                return;
            }
        }
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Singleton<FamilyManager>.Instance.OnLeaveFamily += OnLeaveFamily;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        foreach (var btn in _btns)
        {
            if (btn.isOn)
            {
                // Setting isOn to the value it already has raises no event, so a tab that starts
                // on gets its rows by calling its handler here.
                btn.onValueChanged.Invoke(true);
            }
        }
    }

    protected override void DoCloseComplete()
    {
        Singleton<FamilyManager>.Instance.OnLeaveFamily -= OnLeaveFamily;
        base.DoCloseComplete();
    }

    public void OnClickClose()
    {
        this.Close();
    }

    public void OnClickMembers(bool isOn)
    {
        if (!isOn)
        {
            return;
        }

        ClearRows();

        foreach (var member in Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers.Values)
        {
            AddRow(this._familyMemberRowResPath).RefreshData(member);
        }
    }

    public void OnClickRequests(bool isOn)
    {
        var HashTable = Singleton<FamilyManager>.Instance.MyFamily.FamilyJoinRequests;
        // The handler is removed before the isOn check. Switching away stops the appending, and
        // re-entering the tab never subscribes the handler twice.
        HashTable.OnAdd -= OnFamilyJoinRequestsAdd;

        if (!isOn)
        {
            return;
        }

        ClearRows();

        foreach (var request in Singleton<FamilyManager>.Instance.MyFamily.FamilyJoinRequests.Values)
        {
            AddJoinReqRow(request);
        }

        HashTable.OnAdd += OnFamilyJoinRequestsAdd;
    }

    public void OnClickDissolveFamily()
    {
        ConfirmDialogView.Confirm(Language.OwnerLeaveFamilyHint, ok =>
        {
            if (ok)
            {
                int result = Singleton<FamilyManager>.Instance.LeaveFamily();
                HintUtility.ShowHintAtErrorCode(result);
                if (result == (int)ErrorCode.Success)
                {
                    Waiting.Show();
                }
            }
        });
    }

    void OnLeaveFamily(FamilyManager familyManager, int errorCode)
    {
        if (errorCode == 0)
        {
            Close();
        }
    }

    private void OnFamilyJoinRequestsAdd(Common.IIntKeySyncDictionary dictionary, int id, object obj)
    {
        AddJoinReqRow((Models.FamilyJoinRequest)obj);
    }

    private void AddJoinReqRow(Models.FamilyJoinRequest request)
    {
        AddRow(this._familyJoinReqResPath).RefreshData(request);
    }

    public void OnClickLogs(bool isOn)
    {
        if (!isOn)
        {
            return;
        }

        ClearRows();

        // Logs are listed highest Timestamp first.
        foreach (var log in Singleton<FamilyManager>.Instance.MyFamily.FamilyLogs.Values.OrderByDescending(a => a.Timestamp))
        {
            AddRow(this._familyLogResPath).RefreshData(log);
        }
    }

    private IPooledRowItem AddRow(string resPath)
    {
        // The caller fills the row by calling RefreshData on the returned component. Scale and
        // position are reset after SetParent, which keeps world values by default.
        var obj = AppCore.Common.GameObjectPool.Allocate(resPath);
        var script = obj.GetComponent<IPooledRowItem>();
        obj.transform.SetParent(_scrollView.content);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        return script;
    }

    private void ClearRows()
    {
        // Each row found under the scroll content returns itself through DoReturn.
        // GetComponentsInChildren skips inactive children by default.
        foreach (var row in _scrollView.content.GetComponentsInChildren<IPooledRowItem>())
        {
            row.DoReturn();
        }
    }
}
