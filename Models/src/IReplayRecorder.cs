/*
 * Records entries for a fight id, then passes them to a save callback or returns raw bytes.
 */
using System;

namespace Models
{
    public interface IReplayRecorder
    {
        void StartRun(long fightId);
        void Record(ref ReplayRecord record);
        void Save(Action<long, byte[], DateTime, DateTime> doSave);
        byte[] ToBytes();
    }
}
