/*
 * Builds one progress reporter for each unfinished guide or daily mission of the current player
 * and tears them down when the player changes. The mission's AddProgressType picks the reporter,
 * which is initialized with its record and kept in _missions so UnInitMissions can call UnInit on
 * each one and empty the list. Init only subscribes to player changes, so a player present before
 * Init gets no reporters until the next change.
 */
using System.Collections.Generic;
using AppCore.Utility;
using Common;
using Models;

/// <summary>
/// 上报任务进度数控制器
/// </summary>
public class ReportAddMissionProgressController : Singleton<ReportAddMissionProgressController>
{
    /// <summary>
    /// Reporters created for the current player; each holds event subscriptions until its UnInit
    /// runs.
    /// </summary>
    private readonly List<IReportAddProgressMission> _missions = new List<IReportAddProgressMission>();

    public void Init()
    {
        // 监听玩家切换
        AppCore.PlayerManager.Instance.OnMyPlayerChanged += OnMyPlayerChanged;
    }

    public void UnInit()
    {
        UnInitMissions();
        // 解除监听
        AppCore.PlayerManager.Instance.OnMyPlayerChanged -= OnMyPlayerChanged;
    }

    private void OnMyPlayerChanged(AppCore.PlayerManager manager, Player curPlayer, Player oldPlayer)
    {
        // Old reporters are released before new ones are built, so reporters of the previous
        // player are not kept alongside the new player's.
        if (oldPlayer != null)
        {
            UnInitMissions();
        }

        if (curPlayer != null)
        {
            InitReportMissions(curPlayer);
        }
    }

    private void InitReportMissions(Player player)
    {
        foreach (var (id, missionRecord) in player.MissionRecords)
        {
            MissionDefine missionDefine = missionRecord.Define;
            // Finished missions get no reporter; a mission that finishes later keeps its reporter
            // until the next player change or UnInit.
            if (missionRecord.State != MissionState.Finished)
            {
                // Only MainGuide, SideGuide and Daily missions report progress from the client;
                // other types and progress kinds are skipped.
                if (missionDefine.Type == MissionType.MainGuide || missionDefine.Type == MissionType.SideGuide || missionDefine.Type == MissionType.Daily)
                {
                    switch (missionDefine.AddProgressType)
                    {
                        case AddProgressType.OpenView:
                            OpenSomeViewMission openSomeViewOperator = new OpenSomeViewMission();
                            openSomeViewOperator.Init(missionRecord);
                            _missions.Add(openSomeViewOperator);
                            break;
                        case AddProgressType.SendWorldChatMsg:
                            SendWorldChatMsgMission sendWorldChatMsgOperator = new SendWorldChatMsgMission();
                            sendWorldChatMsgOperator.Init(missionRecord);
                            _missions.Add(sendWorldChatMsgOperator);
                            break;
                        case AddProgressType.BindAccount:
                            BindAccountMission bindAccountOperator = new BindAccountMission();
                            bindAccountOperator.Init(missionRecord);
                            _missions.Add(bindAccountOperator);
                            break;
                        // Progress types without a client-side reporter create nothing, so such
                        // missions are never tracked here.
                        default:
                            break;
                    }
                }
            }
        }
    }

    private void UnInitMissions()
    {
        foreach (var mission in _missions)
        {
            mission.UnInit();
        }
        _missions.Clear();
    }
}
