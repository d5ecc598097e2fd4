/*
 * Plays back a recorded fight by delivering ReplayRecord entries through OnTick as simulated
 * battle time advances. A system timer fires DoTick every TickInterval ms, and each tick advances
 * elapsedMs by TickInterval times PlayMultiple. Every record whose Sequence, divided by 10000, has
 * come due is then raised in order. Play, Pause and Stop toggle the timer and the _playing flag
 * together. Stop also rewinds playback and restores speed 1.
 */
using Common;
using Models;
using System;
using System.Collections.Generic;

namespace AppCore
{
    public class FightReplayPlayer : IReplayPlayer, IDisposable
    {
        #region Event
        /// <summary>
        /// play multple 变更
        /// </summary>
        public event Action<int> OnPlayMultipleChanged;
        /// <summary>
        /// 每一帧
        /// </summary>
        public event Action<ReplayRecord> OnTick;
        public event Action OnStop;
        #endregion
        #region Property
        /// <summary>
        /// 战斗ID
        /// </summary>
        public long FightId { get; private set; }
        /// <summary>
        /// 播放速度倍率
        /// </summary>
        private int _playMultiple;
        /// <summary>
        /// The setter ignores values outside 1 to MaxPlayMultiple and values equal to the current
        /// one, so OnPlayMultipleChanged only fires on a real change.
        /// </summary>
        public int PlayMultiple
        {
            get => _playMultiple;
            set
            {
                if (_playMultiple == value)
                    return;
                if (value <= 0)
                    return;
                if (value > MaxPlayMultiple)
                    return;
                _playMultiple = value;
                OnPlayMultipleChanged?.Invoke(value);
            }
        }
        public ReplayPlayerStatus Status { get; private set; }
        #endregion
        #region Const
        /// <summary>
        /// 模拟客户端定时器间隔 ms
        /// </summary>
        const int TickInterval = 100;
        /// <summary>
        /// 最大播放倍率
        /// </summary>
        const int MaxPlayMultiple = 4;
        #endregion
        #region Member
        List<ReplayRecord> _records;
        ITimer _timer;
        /// <summary>
        /// 当前播放的帧索引
        /// </summary>
        int _playingFrameIndex;
        /// <summary>
        /// 最大帧索引
        /// </summary>
        int _frameMaxCount;
        /// <summary>
        /// 已经执行的ms，对应战场时间
        /// </summary>
        int elapsedMs = 0;
        /// <summary>
        /// 正在播放
        /// </summary>
        bool _playing;
        #endregion
        #region Construct
        public FightReplayPlayer(long fightId, List<ReplayRecord> records)
        {
            // _playMultiple starts at 0, so this assignment passes the setter's checks and raises
            // OnPlayMultipleChanged before any handler can be attached.
            PlayMultiple = 1;
            _playingFrameIndex = 0;
            elapsedMs = 0;
            _playing = false;
            this.Status = ReplayPlayerStatus.Stoped;
            this.FightId = fightId;
            _records = records;
            this._frameMaxCount = records.Count;
            _timer = TimerFactory.Instance.Create(global::Common.TimerType.System, "FightReplayPlayer", false);
            _timer.OnTick += DoTick;
            _timer.Interval = TickInterval;
        }
        #endregion
        #region Method
        /// <summary>
        /// At the limit of 4, or 1 for DecSpeed, the setter rejects the new value and the speed
        /// stays unchanged.
        /// </summary>
        public void IncSpeed()
        {
            PlayMultiple += 1;
        }
        public void DecSpeed()
        {
            PlayMultiple -= 1;
        }
        public void Pause()
        {
            // Pausing a stopped player leaves Status as Stoped rather than Paused.
            if (Status == ReplayPlayerStatus.Playing)
                Status = ReplayPlayerStatus.Paused;
            _playing = false;
            _timer.Active = false;
        }
        public void Play()
        {
            // The frame index is not reset, so playback resumes from where Pause left it.
            Status = ReplayPlayerStatus.Playing;
            _playing = true;
            _timer.Active = true;
        }
        public void Stop()
        {
            // Stop reuses Pause to halt the timer before rewinding, so no tick runs against the
            // reset index.
            Pause();

            Status = ReplayPlayerStatus.Stoped;
            PlayMultiple = 1;
            _playingFrameIndex = 0;
            elapsedMs = 0;
            OnStop?.Invoke();
        }
        #endregion
        #region Tick
        void DoTick(ITimer timer)
        {
            // Once every record has been delivered, the next tick lands here and calls Stop.
            if (_playing && _playingFrameIndex < _frameMaxCount)
            {
                // At speed 2, each tick adds 200 ms. After three ticks, elapsedMs is 600, so a
                // record with Sequence 5000000 (500 after integer division) is due.
                elapsedMs += PlayMultiple * TickInterval;
                var frame = _records[_playingFrameIndex];
                //以前的帧已经全部执行过
                while (frame.Sequence /10000 <= elapsedMs)
                {
                    //执行当前帧
                    var record = _records[_playingFrameIndex++];
                    // Every frame that is already due is delivered within this tick.
                    OnTick?.Invoke(record);
                    // A handler may call Pause or Stop during OnTick, so _playing is checked again
                    // before reading the next record.
                    if (!_playing || _playingFrameIndex >= _frameMaxCount)
                        break;
                    frame = _records[_playingFrameIndex];
                }
            }
            else
            {
                Stop();
            }
        }
        #endregion

        #region Dispose
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // The handler is detached before the timer is destroyed, so DoTick is not called
                // on a disposed player.
                _timer.OnTick -= DoTick;
                _timer.Destroy();
                disposedValue = true;
            }
        }
        ~FightReplayPlayer()
        {
            // 不要更改此代码。请将清理代码放入“Dispose(bool disposing)”方法中
            Dispose(disposing: false);
        }
        bool disposedValue;
        public void Dispose()
        {
            // 不要更改此代码。请将清理代码放入“Dispose(bool disposing)”方法中
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
