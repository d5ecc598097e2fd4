/*
 * One entry in a room list. SetData shows the room id, a member/total count such as 2/4, and the
 * map title; the join button reports RoomId through OnClickJoinRoomEvent.
 */
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;
using Mode = Models.GameMode;

public class UIRoomItem : MonoBehaviour {
    [SerializeField] private Text _id;
    [SerializeField] private Text _member;
    [SerializeField] private Text _mapName;

    public System.Action<int> OnClickJoinRoomEvent;

    public int RoomId { get; private set; }

    public string MapName { get; private set; }

    public void SetData(int id, int member, int totalMember, string mapName) {
        RoomId = id;
        _id.text = id.ToString();
        _member.text = $"{member}/{totalMember}";
        MapName = mapName;
        // When MapManager finds no map of that name, the raw name is shown instead.
        if (Singleton<MapManager>.Instance.GetMapByName(mapName) is Models.Map map)
            _mapName.text = map.Title;
        else
            _mapName.text = mapName;
    }

    public void OnClickJoinRoom() {
        OnClickJoinRoomEvent.Invoke(RoomId);
    }
}
