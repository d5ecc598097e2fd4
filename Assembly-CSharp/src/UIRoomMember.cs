/*
 * Seat slot in a room screen. Refresh stores the mode, the member, the viewer's team and the owner
 * flag, and hides every widget. It then shows only what fits the seat: a look image for a null
 * member, an invite button for an empty seat, and the nick name, avatar, ready mark, owner mark
 * and kick button for an occupied one. Kick asks RoomManager to remove the member; invite opens
 * the friend view.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIRoomMember : MonoBehaviour {
    public Image m_imgLook;
    public Image m_imgOwner;
    public Button m_btnKick;
    public Button m_btnInvite;
    public Text m_labNickName;
    public Image m_imgReady;
    public Avatar m_Avatar;

    /// <summary>
    /// Team this seat belongs to. Outside Room mode, the invite and kick buttons appear only when
    /// this equals the viewer's team.
    /// </summary>
    public int m_SitUnion = 1;

    public RoomMember m_Member;
    private GameMode m_Mode;
    private int m_MyUnion = 1;
    private bool m_bIamOwner;

    public void OnClickInvite() {
        UIViewManager.ShowView("UIFriendView");
    }

    public void OnClickKick() {
        int code = Singleton<RoomManager>.Instance.Kickout(m_Member.UserId);
        HintUtility.ShowHintAtErrorCode(code);
        if (code == 0)
            Waiting.Show();
    }
    public void Refresh(GameMode Mode, RoomMember Member, int MyUnion, bool bIamOwner) {
        m_Mode = Mode;
        m_Member = Member;
        m_MyUnion = MyUnion;
        m_bIamOwner = bIamOwner;
        Misc.SetActive(m_Avatar.gameObject, false);
        Misc.SetActive(m_imgOwner.gameObject, false);
        Misc.SetActive(m_btnKick.gameObject, false);
        Misc.SetActive(m_btnInvite.gameObject, false);
        Misc.SetActive(m_imgReady.gameObject, false);
        Misc.SetActive(m_imgLook.gameObject, false);
        // The label is shown only for a non-null member; the empty-state check below sets it
        // again.
        Misc.SetActive(m_labNickName.gameObject, m_Member != null);
        if (Member == null) {
            Misc.SetActive(m_imgLook.gameObject, true);
            return;
        }
        if (m_Member.State == RoomMemberState.Empty) {
            m_labNickName.text = "";
        } else {
            m_labNickName.text = m_Member.Info.NickName;
            Misc.SetActive(m_Avatar.gameObject, true);
            m_Avatar.Refresh(Member.Info.Fashion);
        }
        Misc.SetActive(m_labNickName.gameObject, m_Member.State != RoomMemberState.Empty);
        Misc.SetActive(m_imgReady.gameObject, m_Member.State == RoomMemberState.Ready);
        // In Room mode the owner may invite into or kick from any seat. Other modes limit this to
        // the owner's own team, so m_MyUnion 1 with m_SitUnion 2 shows neither button.
        if (m_Mode == GameMode.Room) {
            if (m_Member.State == RoomMemberState.Empty) {
                Misc.SetActive(m_btnInvite.gameObject, m_bIamOwner);
                Misc.SetActive(m_btnKick.gameObject, false);
            }
            else {
                Misc.SetActive(m_imgOwner.gameObject, m_Member.IsOwner);
                Misc.SetActive(m_btnInvite.gameObject, false);
                Misc.SetActive(m_btnKick.gameObject, m_bIamOwner && m_Member.UserId != PlayerManager.MyUserId);
                // The viewer's own seat moves to the first sibling position so that it leads its
                // parent's layout.
                if (m_Member.UserId == PlayerManager.MyUserId) {
                    base.gameObject.transform.SetSiblingIndex(0);
                }
            }
        }
        else if (m_Member.State == RoomMemberState.Empty) {
            Misc.SetActive(m_btnInvite.gameObject, m_bIamOwner && m_MyUnion == m_SitUnion);
            Misc.SetActive(m_btnKick.gameObject, false);
        }
        else {
            Misc.SetActive(m_imgOwner.gameObject, m_Member.IsOwner);
            Misc.SetActive(m_btnInvite.gameObject, false);
            Misc.SetActive(m_btnKick.gameObject, m_bIamOwner && m_MyUnion == m_SitUnion && m_Member.UserId != PlayerManager.MyUserId);
            if (m_Member.UserId == PlayerManager.MyUserId) {
                base.gameObject.transform.SetSiblingIndex(0);
            }
        }
    }
}
