/*
 * Shows the final guide mission entry button until that mission's award is taken, then hides it.
 * Start registers on the current player and follows player changes; OnDestroy unsubscribes.
 * Register hides the button at once for a Taken record, otherwise shows it and watches the
 * record's State.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;

public class UIGuideMissionViewEntryBtn : MonoBehaviour
{
    private void Start()
    {
        var myPlayer = Singleton<PlayerManager>.Instance.MyPlayer;
        if (myPlayer != null)
        {
            Register(myPlayer);
        }
        Singleton<PlayerManager>.Instance.OnMyPlayerChanged += OnMyPlayerChanged;
    }

    private void OnDestroy()
    {
        Singleton<PlayerManager>.Instance.OnMyPlayerChanged -= OnMyPlayerChanged;
        var myPlayer = Singleton<PlayerManager>.Instance.MyPlayer;
        if (myPlayer != null)
        {
            Unregister(myPlayer);
        }
    }

    private void OnMyPlayerChanged(PlayerManager sender, Player newVal, Player oldVal)
    {
        if (oldVal != null)
        {
            // The old player is unregistered before the new one is registered, so the handler
            // moves with the player.
            Unregister(oldVal);
        }
        if (newVal != null)
        {
            Register(newVal);
        }
    }

    private void Register(Player player)
    {
        // A player without the final mission leaves the button's active state unchanged.
        if (player.MissionRecords.TryGetValue("Guide_FinalMainMission", out var missionRecord))
        {
            if (missionRecord.State == MissionState.Taken)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                missionRecord.PropertyChanged += Mission_PropertyChanged;
            }
        }
    }

    private void Unregister(Player player)
    {
        if (player.MissionRecords.TryGetValue("Guide_FinalMainMission", out var missionRecord))
        {
            missionRecord.PropertyChanged -= Mission_PropertyChanged;
        }
    }

    private void Mission_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        var missionRecord = (MissionRecord)sender;
        switch (e.PropertyName)
        {
            // Only a change to Taken acts; this handler never shows the button again.
            case nameof(MissionRecord.State) when missionRecord.State == MissionState.Taken:
                gameObject.SetActive(false);
                break;
        }
    }
}
