/*
 * Reports mission progress each time a UI view opens whose name is contained in the mission's
 * GoToViewAndParams, but only while the record's state is Unlocked. Init subscribes to the static
 * view-open event and UnInit must unsubscribe, because the static event otherwise keeps this
 * instance reachable.
 */
using AppCore;
using Common;
using Models;
using System;
using UnityEngine;

public class OpenSomeViewMission : IReportAddProgressMission
{
    private MissionRecord _record;

    public void Init(MissionRecord record)
    {
        _record = record;

        UIViewManager.OnViewOpenEvent += UIViewManager_OnViewOpenEvent;
    }

    public void UnInit()
    {
        UIViewManager.OnViewOpenEvent -= UIViewManager_OnViewOpenEvent;
    }

    private void UIViewManager_OnViewOpenEvent(UIBaseView view, string viewName)
    {
        if (_record.State == MissionState.Unlocked)
        {
            MissionDefine missionDefine = _record.Define;

            if (missionDefine.GoToViewAndParams.Contains(viewName))
            {
                int error = MissionManager.Instance.ReportAddProgress(missionDefine.Name);
                if (error != 0)
                {
                    HintUtility.ShowHintAtErrorCode(error);
                }
            }
        }
    }
}
