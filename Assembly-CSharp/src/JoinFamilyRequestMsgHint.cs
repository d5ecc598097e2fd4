/*
 * Shows a badge and raises OnHintEvent whenever the local player owns the current family and that
 * family has at least one pending join request. Init, run from Start, sets the starting state. For
 * an owner it also hooks the request collection's add and remove events, and it always hooks the
 * manager's family-change event. OnMyFamilyChanged moves the collection hooks from the old family
 * to the new one and recomputes the badge. UnInit removes the hooks and runs both at app exit and
 * on destroy.
 */
using AppCore;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

public class JoinFamilyRequestMsgHint : MonoBehaviour
{
    [SerializeField]
    Image joinFamilyReqHint;

    public event Action<bool> OnHintEvent;

    private void Init()
    {
        // Hidden first, so a player with no family or who is not the owner sees no badge;
        // OnHintEvent is not raised in that case.
        joinFamilyReqHint.gameObject.SetActive(false);
        bool hasReq;
        if (FamilyManager.Instance.MyFamily != null && FamilyManager.Instance.MyFamily.OwnerId == PlayerManager.MyUserId)
        {
            hasReq = FamilyManager.Instance.MyFamily.FamilyJoinRequests.Count > 0;
            joinFamilyReqHint.gameObject.SetActive(hasReq);
            // Only listeners added before Start get this starting state; later ones see only
            // subsequent changes.
            OnHintEvent?.Invoke(hasReq);
            FamilyManager.Instance.MyFamily.FamilyJoinRequests.OnAdd += OnFamilyLogsCountChanged;
            FamilyManager.Instance.MyFamily.FamilyJoinRequests.OnRemove += OnFamilyLogsCountChanged;
        }

        FamilyManager.Instance.OnMyFamilyChanged += OnMyFamilyChanged;
    }

    private void UnInit()
    {
        FamilyManager.Instance.OnMyFamilyChanged -= OnMyFamilyChanged;
        // UnInit can run twice (exit, then destroy); removing a handler that is not attached
        // leaves the delegate unchanged, so the second pass changes nothing.
        if (FamilyManager.Instance.MyFamily != null && FamilyManager.Instance.MyFamily.OwnerId == PlayerManager.MyUserId)
        {
            FamilyManager.Instance.MyFamily.FamilyJoinRequests.OnAdd -= OnFamilyLogsCountChanged;
            FamilyManager.Instance.MyFamily.FamilyJoinRequests.OnRemove -= OnFamilyLogsCountChanged;
        }
    }

    private void OnMyFamilyChanged(FamilyManager manager, Family oldFamily, Family newFamily)
    {
        if (oldFamily != null && oldFamily.OwnerId == PlayerManager.MyUserId)
        {
            oldFamily.FamilyJoinRequests.OnAdd -= OnFamilyLogsCountChanged;
            oldFamily.FamilyJoinRequests.OnRemove -= OnFamilyLogsCountChanged;
        }


        if (newFamily != null && newFamily.OwnerId == PlayerManager.MyUserId)
        {
            newFamily.FamilyJoinRequests.OnAdd += OnFamilyLogsCountChanged;
            newFamily.FamilyJoinRequests.OnRemove += OnFamilyLogsCountChanged;
        }

        // Example: owner with 2 pending requests gives true; a member who is not the owner, or a
        // player who left the family (newFamily null), gives false.
        bool hasReq = newFamily != null && newFamily.OwnerId == PlayerManager.MyUserId && newFamily.FamilyJoinRequests.Count > 0;
        joinFamilyReqHint.gameObject.SetActive(hasReq);
        OnHintEvent?.Invoke(hasReq);
    }

    void OnFamilyLogsCountChanged(IIntKeySyncDictionary arg1, int arg2, object arg3)
    {
        // The arguments are ignored and the count re-read, which works because this handler is
        // only attached to the current family while the player owns it.
        bool hasReq = FamilyManager.Instance.MyFamily.FamilyJoinRequests.Count > 0;
        joinFamilyReqHint.gameObject.SetActive(hasReq);
        OnHintEvent?.Invoke(hasReq);
    }

    void Start()
    {
        Init();
        // Teardown runs on app exit or when this object is destroyed.
        App.Instance.OnBeforeExit += OnBeforeExit;
    }

    private void OnDestroy()
    {
        // Detaching the exit hook first keeps a later app exit from calling UnInit on a destroyed
        // object.
        App.Instance.OnBeforeExit -= OnBeforeExit;
        UnInit();
    }

    private void OnBeforeExit(App app)
    {
        UnInit();
    }
}
