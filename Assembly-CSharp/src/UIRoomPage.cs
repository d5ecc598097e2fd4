/*
 * Places room members onto a fixed array of seat widgets. Team i, slot j maps to seat i *
 * MemberCountPerTeam + j, where the per-team count comes from the room scheme named by the room's
 * map. With 3 per team, team 1, slot 0 lands on seat 3, so m_Members needs TeamCount *
 * MemberCountPerTeam entries.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;

public class UIRoomPage : MonoBehaviour {
    public UIRoomMember[] m_Members;

    public string m_Schem;

    public void Refresh(GameMode Mode, int MyUnion, bool bIamOwner) {
        if (Mode == GameMode.Room) {
            int memberCountPerTeam = Singleton<RoomSchemeManager>.Instance.GetSchemeByName(Singleton<RoomManager>.Instance.Room.Map.RoomScheme).MemberCountPerTeam;
            for (int i = 0; i < Singleton<RoomManager>.Instance.Room.TeamCount; i++) {
                RoomTeam roomTeam = Singleton<RoomManager>.Instance.Room.Teams[i];
                for (int j = 0; j < memberCountPerTeam; j++) {
                    int index = i * memberCountPerTeam + j;
                    m_Members[index].Refresh(Mode, roomTeam.Members[j], MyUnion, bIamOwner);
                }
            }
        }
        else {
            // Outside Room mode, seats of other teams are first reset to the null-member look. The
            // team loop below then refreshes every indexed seat again.
            for (int k = 0; k < m_Members.Length; k++) {
                if (m_Members[k].m_SitUnion != MyUnion) {
                    m_Members[k].Refresh(Mode, null, MyUnion, false);
                }
            }
            int memberCountPerTeam = Singleton<RoomSchemeManager>.Instance.GetSchemeByName(Singleton<RoomManager>.Instance.Room.Map.RoomScheme).MemberCountPerTeam;
            for (int i = 0; i < Singleton<RoomManager>.Instance.Room.TeamCount; i++) {
                RoomTeam roomTeam = Singleton<RoomManager>.Instance.Room.Teams[i];
                for (int j = 0; j < memberCountPerTeam; j++) {
                    int index = i * memberCountPerTeam + j;
                    m_Members[index].Refresh(Mode, roomTeam.Members[j], MyUnion, bIamOwner);
                }
            }
        }
    }
}
