/*
 * Tracks tutorial guides: which ones are complete, which steps scene components have registered,
 * and which step is showing. Components call ReportStep to register a step with its click area,
 * speaker position and skip handler. A report of step 0 can start a guide, and later reports can
 * move it on. ShowGuide picks the step whose LastStepIndex is -1, GoToNextStep follows
 * NextStepIndex through the registered steps, and ShowView either runs an automatic skip handler
 * or drives UIGuideView. Completion is kept both in the in-memory set and in PlayerSettings, and
 * MissionRecordChanged can complete guides when missions finish.
 */
using AppCore;
using AppCore.Utility;
using Common;
using Models;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GuideManager : Singleton<GuideManager>
{
    public Action<string> OnGuideComplete { get; set; }

    /// <summary>
    /// In-memory completed guide names, reloaded from PlayerSettings by Init and cleared by UnInit;
    /// ReportStep, ShowGuide and the completion queries read this set.
    /// </summary>
    private readonly HashSet<string> _completed = new HashSet<string>();

    /// <summary>
    /// Steps reported so far for each guide, keyed by step index; entries are only ever added, so a
    /// step keeps the transform and skip handler from its first report.
    /// </summary>
    private readonly Dictionary<string, SortedList<int, GuideModel.GuideStepItem>> _guidesList = new Dictionary<string, SortedList<int, GuideModel.GuideStepItem>>();

    public bool IsInited { get; private set; }

    private readonly Dictionary<string, GuideModel.Guide> _guideConfig = ConfigManager.Instance.Get<Dictionary<string, GuideModel.Guide>>("Guide.json");

    /// <summary>
    /// Step now showing; a Name that is null or empty means no guide is active, which is how
    /// ReportStep and ShowGuide test it.
    /// </summary>
    private GuideModel.GuideStepItem _currentGuideStepItem;

    /// <summary>
    /// Set when the current step's next step was not yet registered; the next ReportStep of that
    /// index for the same guide then advances into it instead of trying to start a guide.
    /// </summary>
    private bool _waitingReportNextStep;

    public string CurrentGuideName => _currentGuideStepItem.Name;

    public void Init()
    {
        if (IsInited)
            return;
        var haveChange = false;

        // First pass: a mission-bound guide flagged CompleteOnMissionFinish is persisted as
        // complete if its mission is already Finished or Taken, the same rule MissionRecordChanged
        // applies to live changes.
        foreach (var (name, guide) in _guideConfig)
        {
            if (string.IsNullOrEmpty(guide.MissionName))
                continue;
            if (!guide.CompleteOnMissionFinish)
                continue;
            if (PlayerManager.Instance.MyPlayer.MissionRecords.TryGetValue(guide.MissionName, out var missionRecord))
            {
                if (missionRecord.State == MissionState.Finished || missionRecord.State == MissionState.Taken)
                {
                    // Add runs first so every qualifying guide is recorded.
                    haveChange = PlayerSettings.Instance.Settings.GuideComplete.Add(name) || haveChange;
                }
            }
        }

        // Runs after the first pass so its completions can satisfy a CompleteAtInit guide's
        // PreGuideName; a guide added in this loop only unlocks others enumerated after it.
        foreach (var (name, guide) in _guideConfig)
        {
            if (guide.CompleteAtInit)
            {
                if (PlayerSettings.Instance.Settings.GuideComplete.Contains(guide.PreGuideName))
                {
                    haveChange = PlayerSettings.Instance.Settings.GuideComplete.Add(name) || haveChange;
                }
            }
        }

        // One save covers both passes and happens only if some name was newly added.
        if (haveChange)
        {
            PlayerSettings.Instance.Save();
        }

        // 载入已经完成的引导
        _completed.Clear();
        foreach (var guideName in PlayerSettings.Instance.Settings.GuideComplete)
        {
            _completed.Add(guideName);
        }

        // Register Event
        PlayerManager.Instance.MyPlayer.MissionRecords.OnItemChanged += MissionRecordChanged;

        IsInited = true;

        // A guide that ShowView recorded as current and that was never cleared gets its configured
        // RestoreView reopened.
        if (!string.IsNullOrEmpty(PlayerSettings.Instance.Settings.CurrentGuideName) && _guideConfig.TryGetValue(PlayerSettings.Instance.Settings.CurrentGuideName, out var currentGuide))
        {
            if (!string.IsNullOrEmpty(currentGuide.RestoreView))
                UIViewManager.ShowView(currentGuide.RestoreView);
        }
    }

    public bool AllGuidesIsComplete()
    {
        if (!IsInited)
            return false;

        // The skip switch or the finished final main mission counts as every guide complete.
        if (CanSkipGuide())
        {
            return true;
        }

        // Checks the persisted set, not _completed, so a mission-bound guide finished in
        // GoToNextStep but not yet saved still counts as incomplete; every configured name must be
        // present.
        var state = PlayerSettings.Instance.Settings.GuideComplete;
        foreach (var (name, guide) in _guideConfig)
        {
            if (!state.Contains(name))
            {
                return false;
            }
        }
        return true;
    }

    public void UnInit()
    {
        if (!IsInited)
            return;

        var player = PlayerManager.Instance.MyPlayer;
        if (player is not null)
        {
            player.MissionRecords.OnItemChanged -= MissionRecordChanged;
        }

        // Clearing these lets a later Init reload state from settings; _guidesList and the current
        // step are kept.
        _completed.Clear();
        IsInited = false;
    }

    public bool TryGetConfig(string guideName, out GuideModel.Guide guideConfig) => _guideConfig.TryGetValue(guideName, out guideConfig);

    public bool GuideIsCompleted(string guideName)
    {
        return _completed.Contains(guideName);
    }

    public void SetGuideCompleted(string guideName)
    {
        _completed.Add(guideName);
        if (PlayerSettings.Instance.Settings.GuideComplete.Add(guideName))
        {
            PlayerSettings.Instance.Save();
        }
    }

    public void SetWaitingReportNextStep()
    {
        _waitingReportNextStep = true;
    }

    /// <summary>
    /// Saving depends on the in-memory set: a name already in _completed is not written to settings
    /// here, even if settings lack it.
    /// </summary>
    public void Skip(string guideName)
    {
        if (_completed.Add(guideName))
        {
            PlayerSettings.Instance.Settings.GuideComplete.Add(guideName);
            PlayerSettings.Instance.Save();
        }
    }

    /// <summary>
    /// Delegates to the step's own skip handler, so that step must have been reported with a
    /// non-null SkipGuide.
    /// </summary>
    public void Skip(GuideModel.GuideStepItem from)
    {
        from.SkipGuide.Skip(this, from);
    }

    public bool GuideIsComplete(string guideName)
    {
        return _completed.Contains(guideName);
    }

    public void ReportStep(string guideName, int stepIndex, Transform speakerPos, RectTransform clickRect, ISkipGuide skipGuide)
    {
        if (CanSkipGuide()) // 开启一键跳过
            return;

        if (_completed.Contains(guideName))
            return;

        if (!_guideConfig.TryGetValue(guideName, out var guideConfig))
            return;

        if (guideConfig.OldHandSkip && PlayerSettings.Instance.Settings.IsOldHand)
            return;

        // While the named mission's record is Unlocked the report is dropped; a missing record or
        // any other state lets it through.
        if (guideConfig.ReportAfterMissionFinish && !string.IsNullOrEmpty(guideConfig.ReportAfterMissionName))
        {
            if (PlayerManager.Instance.MyPlayer.MissionRecords.TryGetValue(guideConfig.ReportAfterMissionName, out var missionRecord))
            {
                if (missionRecord.State == MissionState.Unlocked || missionRecord.State == MissionState.Unlocked)
                {
                    return;
                }
            }
        }

        if (!_guidesList.TryGetValue(guideName, out var stepList))
        {
            stepList = new SortedList<int, GuideModel.GuideStepItem>();
            _guidesList.Add(guideName, stepList);
            Debug.Log("Add Guide : " + guideName);
        }

        // Only the first report of an index builds the item from the guide's matching Steps entry;
        // an index with no config is logged and dropped.
        if (!stepList.TryGetValue(stepIndex, out var stepItem))
        {
            var guideStep = guideConfig.Steps.FirstOrDefault(a => a.StepIndex == stepIndex);
            if (guideStep == null)
            {
                Debug.LogError("Add Guide Step : " + guideName + "-" + stepIndex + ". Not Found Config");
                return;
            }

            stepItem = new GuideModel.GuideStepItem()
            {
                Name = guideName,
                StepIndex = stepIndex,
                SpeakerPos = speakerPos,
                ClickRect = clickRect,
                StepConfig = guideStep,
                GuideConfig = guideConfig,
                SkipGuide = skipGuide,
            };

            stepList.Add(stepIndex, stepItem);
            Debug.Log("Add Guide Step : " + guideName + "-" + stepIndex);
        }

        // Resume path: the report advances only if it is for the current guide and equals its
        // NextStepIndex. For example, waiting on guide A with NextStepIndex 3, a report of A step
        // 3 advances, and any other report is just registered.
        if (_waitingReportNextStep)
        {
            Debug.Log("1 Continue Guide Step : " + guideName + "-" + _currentGuideStepItem.Name);
            if (_currentGuideStepItem.Name == guideName)
            {
                Debug.Log("2 Continue Guide Step : " + guideName + "-" + stepIndex);
                if (_currentGuideStepItem.StepConfig.NextStepIndex == stepIndex)
                {
                    Debug.Log("3 Continue Guide Step : " + guideName + "-" + stepIndex);
                    GoToNextStep();
                }
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(guideConfig.PreGuideName) && !_completed.Contains(guideConfig.PreGuideName))
            {
                // 等待前一个新手引导完成
                return;
            }

            // A guide starts only when none is active and this is step 0; a mission-bound guide
            // also needs its mission record present and Unlocked.
            if (string.IsNullOrEmpty(_currentGuideStepItem.Name) && stepIndex == 0)
            {
                if (string.IsNullOrEmpty(guideConfig.MissionName))
                {
                    ShowGuide(guideName);
                }
                else if (PlayerManager.Instance.MyPlayer.MissionRecords.TryGetValue(guideConfig.MissionName, out var missionRecord))
                {
                    if (missionRecord.State == MissionState.Unlocked)
                        ShowGuide(guideName);
                }
            }

            // If this report is the step that follows the current one and the current step's
            // DelaySecond is negative, advance at once; otherwise this report does not advance.
            if (_currentGuideStepItem.Name == stepItem.Name)
            {
                if (stepItem.StepConfig.LastStepIndex == _currentGuideStepItem.StepIndex)
                {
                    if (_currentGuideStepItem.StepConfig.DelaySecond < 0)
                    {
                        Debug.Log("主动触发下一步");
                        GoToNextStep();
                    }
                }
            }
        }
    }

    public void ShowGuide(string guideName)
    {
        if (_completed.Contains(guideName))
            return;

        if (_guidesList.TryGetValue(guideName, out var stepList))
        {
            // Starting a guide cancels any pending wait left by the previous one.
            _waitingReportNextStep = false;

            // The first step is the registered one whose LastStepIndex is -1, so it must be
            // reported before the guide can be shown.
            _currentGuideStepItem = stepList.Values.FirstOrDefault(a => a.StepConfig.LastStepIndex == -1);
            if (string.IsNullOrEmpty(_currentGuideStepItem.Name))
            {
                Debug.LogErrorFormat("Not Found Guide:{0}'s First Step!", guideName);
                return;
            }

            ShowView(_currentGuideStepItem);
        }
    }

    public void GoToNextStep()
    {
        GoToNextStep(_currentGuideStepItem.StepIndex);
    }

    public void GoToNextStep(int step)
    {
        if (CurrentGuideName == null)
            return;

        // The step argument must match the current step, so a click from an earlier step's button
        // is ignored; with step 2 showing, GoToNextStep(1) does nothing.
        if (step != _currentGuideStepItem.StepIndex)
            return;

        var guideName = _currentGuideStepItem.Name;
        // Three outcomes: a registered next step is shown, a NextStepIndex of -1 finishes the
        // guide, and any other index hides the view and waits for ReportStep to resume.
        if (_guidesList.TryGetValue(guideName, out var stepList))
        {
            if (stepList.TryGetValue(_currentGuideStepItem.StepConfig.NextStepIndex, out var nextStepItem))
            {
                _currentGuideStepItem = nextStepItem;
                Debug.Log("Show Guide Step : " + guideName + "-" + _currentGuideStepItem.StepIndex);
                _waitingReportNextStep = false;
                ShowView(nextStepItem);
            }
            else 
            {
                UIViewManager.HidView("UIGuideView");
                if (_currentGuideStepItem.StepConfig.NextStepIndex == -1)
                {
                    _waitingReportNextStep = false;
                    _completed.Add(guideName);
                    // Mission-bound guides are not persisted here. For the others, settings are
                    // saved, and CurrentGuideName cleared, when the name is new or
                    // CurrentGuideName still points at it.
                    if (string.IsNullOrEmpty(_currentGuideStepItem.GuideConfig.MissionName))
                    {
                        if (PlayerSettings.Instance.Settings.GuideComplete.Add(guideName) || PlayerSettings.Instance.Settings.CurrentGuideName == guideName)
                        {
                            PlayerSettings.Instance.Settings.CurrentGuideName = "";
                            PlayerSettings.Instance.Save();
                        }
                    }
                    // Reset before OnGuideComplete fires, so listeners see no active guide.
                    _currentGuideStepItem = default;
                    Debug.Log("Guide Complete : " + guideName);
                    OnGuideComplete?.Invoke(guideName);
                }
                else
                {
                    _waitingReportNextStep = true;
                    Debug.Log("Wait For Next Guide Step Report: " + guideName + "-" + _currentGuideStepItem.StepConfig.NextStepIndex);
                }
            }
        }
        else
        {
            _currentGuideStepItem = default;
            UIViewManager.HidView("UIGuideView");
        }
    }


    public void ShowView(GuideModel.GuideStepItem stepItem)
    {
        var guideName = stepItem.Name;
        if (_guideConfig.TryGetValue(guideName, out var guideConfig))
        {
            // Auto skip handlers run instead of showing the step; SkipCuurentGuideStep calls
            // GoToNextStep, which re-enters ShowView for the next registered step.
            if(stepItem.SkipGuide!=null && stepItem.SkipGuide.SkipType == SkipGuideType.Auto)
            {
                stepItem.SkipGuide.Skip(this, stepItem);
            }
            else
            {
                (UIViewManager.ShowView("UIGuideView") as UIGuideView).DoStep(stepItem);
            }
            Debug.Log($"{guideName} Step:{stepItem.StepIndex}; Is Click Type:{stepItem.StepConfig.Type == GuideModel.GuideStepItemType.ClickButton}");

            // Persists the running guide for Init's RestoreView, saving only when the name changes
            // rather than on every step.
            if (PlayerSettings.Instance.Settings.CurrentGuideName != guideName)
            {
                PlayerSettings.Instance.Settings.CurrentGuideName = guideName;
                PlayerSettings.Instance.Save();
            }

            // CompleteAtStart guides are persisted as complete as soon as a step shows, but
            // _completed is not updated, so the running guide goes on.
            if (guideConfig.CompleteAtStart && PlayerSettings.Instance.Settings.GuideComplete.Add(guideName))
            {
                PlayerSettings.Instance.Save();
            }
        }
    }

    private void MissionRecordChanged(IStrKeySyncDictionary missions, object item)
    {
        var missionRecord = (MissionRecord)item;
        var missionType = missionRecord.Define.Type;
        var haveChange = false;

        // Only MainGuide, Chapter and Daily missions reaching Finished count here; Taken is not
        // handled, unlike Init.
        if (missionType == MissionType.MainGuide || missionType == MissionType.Chapter || missionType == MissionType.Daily)
        {
            if (missionRecord.State == MissionState.Finished)
            {
                if (((Define)missionRecord.Define).Name == "Guide_FinalMainMission")
                {
                    PlatformManager.Instance.CurrentPlatform.ReportOperation(AppCore.PlatformReportOperationReason.FinishGuide);
                }

                // Each guide bound to this mission with CompleteOnMissionFinish is completed in
                // both sets, stops being current in settings, closes its listed views and may
                // start its ShowGuideName guide.
                foreach (var (guideName, guide) in _guideConfig)
                {
                    if (guide.MissionName != missionRecord.DefineName)
                        continue;
                    if (!guide.CompleteOnMissionFinish)
                        continue;
                    _completed.Add(guideName);

                    if (PlayerSettings.Instance.Settings.GuideComplete.Add(guideName))
                    {
                        haveChange = true;
                    }

                    if (PlayerSettings.Instance.Settings.CurrentGuideName == guideName)
                    {
                        PlayerSettings.Instance.Settings.CurrentGuideName = "";
                        haveChange = true;
                    }

                    foreach (var viewName in guide.CloseViewsOnMissionFinish)
                        UIViewManager.HidView(viewName);

                    if (!string.IsNullOrEmpty(guide.ShowGuideName))
                    {
                        ShowGuide(guide.ShowGuideName);
                    }
                }
            }
        }

        if (haveChange)
        {
            PlayerSettings.Instance.Save();
        }
    }


    ///<summary>
    ///开关 "SkipGuide" 开启时, 或最终主线任务 "Guide_FinalMainMission" 完成或领奖后, 可跳过新手引导.
    ///</summary> 
    public bool CanSkipGuide()
    {

        // The SkipGuide control switch is checked even before Init; the mission check needs Init.
        if (LiveController.Instance.ClientConfig.GetControlSwitchState("SkipGuide"))
        {
            return true;
        }

        if (!IsInited)
            return false;

        var player = PlayerManager.Instance.MyPlayer;
        if (player is not null && player.MissionRecords.TryGetValue("Guide_FinalMainMission", out var missionRecord))
        {
            if (missionRecord.State == MissionState.Finished || missionRecord.State == MissionState.Taken)
            {
                return true;
            }
        }
        return false;
    }
}
