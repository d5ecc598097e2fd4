/*
 * Shows one pending family join request in a pooled list row (nickname, sex icon, head icon) and
 * lets the viewer accept or reject it. The public RefreshData subscribes the row to the manager's
 * accept and reject events, then fills the widgets. The click handlers send the request and show a
 * waiting indicator when it was sent. The shared event handler hides the indicator and shows the
 * result, and on success calls DoReturn, which unsubscribes and frees the row back to the pool.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class FamilyJoinRequestRow : MonoBehaviour, IPooledRowItem
{
    [SerializeField]
    private HeadIcon _headIcon;

    [SerializeField]
    private PlayerSexIcon _sex;

    [SerializeField]
    private Text _nickname;

    private FamilyJoinRequest _joinRequest;

    public GameObject GameObject => gameObject;

    public void RefreshData<T>(T data) where T : class
    {
        // DoReturn removes these handlers, so a row handed back to the pool stops reacting to
        // results for its old request.
        FamilyManager.Instance.OnAcceptJoinRequest += OnAcceptOrRejectJoinRequest;
        FamilyManager.Instance.OnRejectJoinRequest += OnAcceptOrRejectJoinRequest;

        // The caller must pass a FamilyJoinRequest; the cast gives null for any other type, and
        // the private overload reads fields from it straight away.
        RefreshData(data as FamilyJoinRequest);
    }

    public void DoReturn()
    {
        FamilyManager.Instance.OnRejectJoinRequest -= OnAcceptOrRejectJoinRequest;
        FamilyManager.Instance.OnAcceptJoinRequest -= OnAcceptOrRejectJoinRequest;

        this.transform.SetParent(null);
        AppCore.Common.GameObjectPool.Free(gameObject);
    }

    public void OnClickAccept()
    {
        var State = FamilyManager.Instance.AcceptJoinRequest(_joinRequest.UserId);
        HintUtility.ShowHintAtErrorCode(State);
        // Zero means the request went out; the waiting indicator then stays up until
        // OnAcceptOrRejectJoinRequest hides it.
        if (State == 0)
        {
            Waiting.Show();
        }
    }

    public void OnClickReject()
    {
        var State = FamilyManager.Instance.RejectJoinRequest(_joinRequest.UserId);
        HintUtility.ShowHintAtErrorCode(State);
        if (State == 0)
        {
            Waiting.Show();
        }
    }

    private void RefreshData(FamilyJoinRequest request)
    {
        _joinRequest = request;
        _nickname.text = request.NickName;
        _sex.Sex = request.Sex;
        _headIcon.Refresh(request.HeadIcon, request.HeadFrame);
    }

    private void OnAcceptOrRejectJoinRequest(FamilyManager manager, int errorCode, int memberId)
    {
        // Every visible row is subscribed to the same manager events, so each row ignores results
        // for other users' requests.
        if (_joinRequest.UserId != memberId)
        {
            return;
        }

        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);

        if (errorCode == 0)
        {
            DoReturn();
        }
    }
}
