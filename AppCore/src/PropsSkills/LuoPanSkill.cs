/*
 * Runs a timed hint skill. DoInit creates a timer set to Define.Duration, and Fire only sends the
 * request. OnFire starts the timer, listens for successful line connections and calls Hint. Each
 * Hint finds one connectable cell pair and its path corners, stores them in StartPoint, EndPoint
 * and Corners, and raises OnFireRepeatEvent. On its first tick the timer switches itself off and
 * stops the listening, so hints end until the next OnFire.
 */
using System;
using System.Collections.Generic;
using AppCore.Controllers;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore.PropsSkills
{
// ReSharper disable once InconsistentNaming
public class LuoPanSkill : BasePropsSkill, IDurativeSkill, ISkillFire, ISkillOnFire
{
    public List<LinePoint> Corners { get; } = new List<LinePoint>();
    public LinePoint StartPoint { get; private set; }
    public LinePoint EndPoint { get; private set; }

    /// <summary>
    /// Created once in DoInit and reused for every firing. It is destroyed in DoDestroy.
    /// </summary>
    private ITimer _timer;

    public event Action<BasePropsSkill> OnFireRepeatEvent;
    public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;

    protected override void DoInit()
    {
        base.DoInit();

        this._timer = TimerFactory.Instance.Create(TimerType.Unity);
        this._timer.Interval = this.Define.Duration;
        this._timer.OnTick += this.TimerOnTick;
    }

    public override void DoDestroy()
    {
        // Undoes DoInit in reverse order: detach the handler, stop the timer, destroy it, then run
        // the base teardown.
        this._timer.OnTick -= this.TimerOnTick;
        this._timer.Active = false;
        this._timer.Destroy();
        base.DoDestroy();
    }

    public int Fire()
    {
        var req = new FireSkillReqMsg
        {
            SkillEntityId = this.SkillData.EntityId,
        };
        if (!Singleton<NetClientServiceManager>.Instance.Send(ref req))
        {
            return ErrorCode.NotConnected;
        }

        return 0;
    }

    public void OnFire(List<long> cells)
    {
        this._timer.Active = true;
        this.OnFireEvent?.Invoke(this, this.SkillData.UserId, this.SkillData.UserId, cells);

        // Removing the handler before adding it keeps a single subscription when OnFire runs again
        // while the previous duration is still active.
        this.FightController.OnConnectLineCell -= this.OnConnectLineCellRsp;
        this.FightController.OnConnectLineCell += this.OnConnectLineCellRsp;

        this.Hint();
    }

    private void TimerOnTick(ITimer timer)
    {
        // Deactivating on the first tick makes the timer fire once per OnFire.
        timer.Active = false;

        this.FightController.OnConnectLineCell -= this.OnConnectLineCellRsp;
    }

    private void Hint()
    {
        var lineCellPairs = ListPool<LineCellPair>.Instance.Rent();
        try
        {
            // If no connectable pair is found, Corners and both points keep their previous values
            // and no event is raised.
            if (!LineGrid.DetectConnectCellPair(1, lineCellPairs))
            {
                return;
            }

            this.Corners.Clear();
            this.StartPoint = lineCellPairs[0].StartCell.LinePoint;
            this.EndPoint = lineCellPairs[0].EndCell.LinePoint;
            var corners = ListPool<LinePoint>.Instance.Rent();
            try
            {
                // The rented list is cleared so that only the corners from this check get copied.
                corners.Clear();
                // If no path is found, Corners stays empty while StartPoint and EndPoint already
                // hold the new pair, and OnFireRepeatEvent is not raised.
                if (LinkChecker.Check(LineGrid, this.StartPoint, this.EndPoint, corners, 3))
                {
                    foreach (var corner in corners)
                    {
                        this.Corners.Add(corner);
                    }

                    this.OnFireRepeatEvent?.Invoke(this);
                }
            }
            finally
            {
                ListPool<LinePoint>.Instance.Return(corners);
            }
        }
        finally
        {
            ListPool<LineCellPair>.Instance.Return(lineCellPairs);
        }
    }

    private void OnConnectLineCellRsp(IFightController fightController, int errorCode)
    {
        // A failed connection leaves the current hint in place. Only error code 0 recomputes it.
        if (errorCode == 0)
        {
            this.Hint();
        }
    }
}
}
