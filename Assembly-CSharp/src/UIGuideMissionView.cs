/*
 * Displays the final guide mission in a header (name, progress bar, award button effect) above the
 * guide mission page. DoOpenStart subscribes to award-taken results, changes in the player's
 * mission records and the final record's property changes, and DoCloseStart removes the same
 * handlers before calling the base. When the final record reaches Taken the view closes itself.
 */
using System;
using System.ComponentModel;
using AppCore;
using Common;
using DG.Tweening;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIGuideMissionView : UIBaseView
{
    public const string VIEW_NAME = "UIGuideMissionView";

    [SerializeField]
    private Text _finalGuideName;
    [SerializeField]
    private Slider _finalGuideProgress;
    [SerializeField]
    private GameObject _finalAwardTakeBtnEffect;
    [SerializeField]
    private UIGuideMissionPage uIGuideMissionPage;

    private MissionRecord _finalMissionRecord;

    public override void OnChangedToTop()
    {
        base.OnChangedToTop();
        (UIViewManager.GetInstance().GetView("UILobbyView") as UILobbyView)?.RereportGuideStep();
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        //注册新手任务注册
        Singleton<MissionManager>.Instance.OnTakeMissionAward += OnTakeMissionAward;
        Player myPlayer = Singleton<PlayerManager>.Instance.MyPlayer;
        if (myPlayer != null)
        {
            myPlayer.MissionRecords.OnItemChanged += OnMissionRecordChanged;
            // The found record is cached for the header, the award button and the property
            // handler.
            if (myPlayer.MissionRecords.TryGetValue("Guide_FinalMainMission", out _finalMissionRecord))
            {
                RefreshFinalMissionStatus(_finalMissionRecord);
                _finalMissionRecord.PropertyChanged += FinalMissionRecordPropertyChanged;
            }
        }

        RefreshMissions();
    }
	
	protected override void DoCloseStart()
    {
        var myPlayer = Singleton<PlayerManager>.Instance.MyPlayer;
        if (myPlayer != null)
        {
            // The record is looked up again here, so the handler is removed from the record
            // currently in the collection.
            if (myPlayer.MissionRecords.TryGetValue("Guide_FinalMainMission", out _finalMissionRecord))
            {
                _finalMissionRecord.PropertyChanged -= FinalMissionRecordPropertyChanged;
            }
            myPlayer.MissionRecords.OnItemChanged -= OnMissionRecordChanged;
        }
        //取消新手任务注册
        Singleton<MissionManager>.Instance.OnTakeMissionAward -= OnTakeMissionAward;
        base.DoCloseStart();
    }

    private void OnTakeMissionAward(MissionManager manager, int error, MissionDefine define)//领取任务奖励回调
    {
        // Only a successful take (error 0) refreshes the header and the list.
        if (error == 0)
        {
            RefreshMissions();
        }
    }

    private void OnMissionRecordChanged(IStrKeySyncDictionary dictionary, object item)
    {

        // Record changes of these three types rebuild only the page; the header is refreshed by
        // RefreshMissions.
        switch (((MissionRecord)item).Define.Type)
        {
            case MissionType.MainGuide:
            case MissionType.Daily:
            case MissionType.Weekly:
                uIGuideMissionPage.Refresh();
                break;
        }
    }

    private void RefreshMissions()
    {
        if (_finalMissionRecord != null)
        {
            _finalGuideName.text = _finalMissionRecord.Define.DisplayName;
            // The float cast avoids integer division: Progress 3 of MaxProgress 4 gives 0.75
            // instead of 0.
            _finalGuideProgress.value = (float) _finalMissionRecord.Progress/_finalMissionRecord.Define.MaxProgress;
        }

        uIGuideMissionPage.Refresh();
    }

    public void OnClickTakeAward()//领取任务按键
    {
        if (_finalMissionRecord != null)
        {
            // A Finished mission sends the claim request and shows the waiting indicator once the
            // request is accepted; any other state shows the awards as a preview.
            if (_finalMissionRecord.State == MissionState.Finished)
            {
                int errorCode = Singleton<MissionManager>.Instance.TakeMissionAward("Guide_FinalMainMission");
                if (errorCode == 0)
                {
                    Waiting.Show();
                }
                else
                {
                    HintUtility.ShowHintAtErrorCode(errorCode);
                }
            }
            else
            {
                UIAwardView.ShowAwardView(_finalMissionRecord.Define.Awards, Language.AwardPreview);
            }
        }
    }

    private void FinalMissionRecordPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        var missionRecord = (MissionRecord)sender;
        switch (e.PropertyName)
        {
            // Only State changes matter here; progress changes do not touch the button effect.
            case nameof(MissionRecord.State):
                RefreshFinalMissionStatus(missionRecord);
                break;
        }
    }

    private void RefreshFinalMissionStatus(MissionRecord missionRecord)//刷新终极任务状态
    {
        // Only Finished lights the button effect; Taken also closes the view, and a state outside
        // the four listed throws.
        switch (missionRecord.State)
        {
            case MissionState.Locked:
            case MissionState.Unlocked:
                _finalAwardTakeBtnEffect.SetActive(false);
                break;
            case MissionState.Finished:
                _finalAwardTakeBtnEffect.SetActive(true);
                break;
            case MissionState.Taken:
                _finalAwardTakeBtnEffect.SetActive(false);
                Close();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
