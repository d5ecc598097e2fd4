/*
 * Declares a mission progress reporter that Init binds to a MissionRecord, paired with an UnInit
 * call.
 */
using Models;
public interface IReportAddProgressMission
{
    void Init(MissionRecord record);
    void UnInit();
}
