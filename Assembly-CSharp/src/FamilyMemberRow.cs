/*
 * Shows one family member as a pooled list row with a nickname, an identity dropdown and a
 * kick-out button. RefreshData subscribes to the manager's identity and kick-out responses,
 * rebuilds the dropdown with one option per FamilyIdentity value, and stores the member. DoReturn
 * removes those subscriptions before freeing the row. A click sends a request and shows the
 * waiting indicator when the error code is zero, and the response handler for this member hides it
 * again.
 */
using System;
using AppCore;
using AppCore.Common;
using Assets.Scripts.Utils;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 一個家族成員的Row，需要將此腳本指派於Row Prefab的根物件上
/// </summary>
public class FamilyMemberRow : MonoBehaviour, IPooledRowItem
{
    [SerializeField]
    private Text _nickname; //昵称

    [SerializeField]
    private Dropdown _identity;

    [SerializeField]
    private Button _kickoutBtn;

    private FamilyMember _familyMember;
    public GameObject GameObject => gameObject;

    public void RefreshData<T>(T member) where T : class
    {
        // These subscriptions are removed only in DoReturn, so each refresh should be paired with
        // one return.
        FamilyManager.Instance.OnModifyIdentity += OnModifyIdentityRsp;
        FamilyManager.Instance.OnKickout += OnKickoutRsp;
        _identity.options.Clear();
        foreach (FamilyIdentity identity in Enum.GetValues(typeof(FamilyIdentity)))
        {
            // Options are added in enum order, and RefreshData selects one by casting the identity
            // to int, which assumes the index equals the enum value.
            _identity.options.Add(new OptionData(identity));
        }

        RefreshData(member as FamilyMember);
    }

    /// <summary>
    /// 對象池，換隱藏效果
    /// </summary>
    public void DoReturn()
    {
        FamilyManager.Instance.OnKickout -= OnKickoutRsp;
        FamilyManager.Instance.OnModifyIdentity -= OnModifyIdentityRsp;
        transform.SetParent(null);
        GameObjectPool.Free(gameObject);
    }

    public void OnClickIdentity(int index)
    {
        OptionData opt = (OptionData)_identity.options[index];
        // Picking the member's current identity sends nothing.
        if (opt.Identity == _familyMember.Identity)
        {
            return;
        }

        int errorCode = FamilyManager.Instance.ModifyIdentity(_familyMember.UserId, opt.Identity);
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == 0)
        {
            Waiting.Show();
        }
    }

    public void OnClickKickout()
    {
        // The request is sent only when the dialog reports true.
        ConfirmDialogView.Confirm(string.Format(Language.KickoutFamilyConfirmText, _familyMember.NickName), result =>
        {
            if (!result)
            {
                return;
            }

            int errorCode = FamilyManager.Instance.Kickout(_familyMember.UserId);
            HintUtility.ShowHintAtErrorCode(errorCode);
            if (errorCode == 0)
            {
                Waiting.Show();
            }
        }, true, Language.Confirm, Language.ThinkTwice);
    }

    private void RefreshData(FamilyMember member)
    {
        _familyMember = member;
        _nickname.text = member.NickName;
        _identity.value = (int)member.Identity;
        // The family owner's row cannot be kicked out.
        _kickoutBtn.interactable = member.UserId != FamilyManager.Instance.MyFamily.OwnerId;
    }

    private void OnModifyIdentityRsp(FamilyManager familyManager, int errorCode, int memberId)
    {
        // Every row receives every response, so each row ignores responses for other members.
        if (memberId != _familyMember.UserId)
        {
            return;
        }

        Waiting.Hide();
        // _familyMember is not updated here, so the dropdown shows the stored identity until the
        // row is refreshed with new data.
        _identity.value = (int)_familyMember.Identity; //無論成功與否都要復歸
        if (errorCode == 0)
        {
            HintUtility.ShowHint(Language.ModifyIdentitySuccess);
            return;
        }
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    private void OnKickoutRsp(FamilyManager familyManager, int errorCode, int memberId)
    {
        if (memberId != _familyMember.UserId)
        {
            return;
        }

        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (memberId == _familyMember.UserId && errorCode == 0)
        {
            // A successful kick-out returns this row to the pool, which also unsubscribes it.
            DoReturn();
        }
    }

    /// <summary>
    /// 擴充Dropdown的OptionData，放入家族身分
    /// </summary>
    public class OptionData : Dropdown.OptionData
    {
        public FamilyIdentity Identity;
        /// <summary>
        /// The Identity field lets OnClickIdentity read the chosen value back, and the label comes
        /// from GetDisplayName.
        /// </summary>
        public OptionData(FamilyIdentity identity)
        {
            Identity = identity;
            this.text = identity.GetDisplayName();
        }
    }
}
