/*
 * Replay playback control with play, pause, stop and speed changes, raising events on each tick,
 * speed change and stop.
 */
using System;

namespace Models
{
    public interface IReplayPlayer
    {
        event Action<ReplayRecord> OnTick;
        event Action<int> OnPlayMultipleChanged;
        event Action OnStop;

        long FightId { get; }
        int PlayMultiple { get; set; }
        ReplayPlayerStatus Status { get; }
        void Play();
        void Pause();
        void Stop();
        void IncSpeed();
        void DecSpeed();
    }
}
