/*
 * Estimates server time as the remote Unix seconds given to Setup plus the milliseconds measured
 * locally since then. After Setup(1000, offset) and 2500 ms, NowInMilliseconds is 1002500 and Now
 * is 1002. ConvertToDateTime shifts its result by the stored remote UTC offset.
 */
using System;
using System.Diagnostics;
using Common;

namespace AppCore.Common
{
    internal class InternalServerTimestamp : Singleton<InternalServerTimestamp>, IServerTimestamp
    {
        private long _remoteTimestamp;
        private TimeSpan _remoteBaseUtcOffset;
        private readonly Stopwatch _stopwatch = new Stopwatch();

        public long Now => NowInMilliseconds / 1000;

        public long NowInMilliseconds => _remoteTimestamp * 1000 + _stopwatch.ElapsedMilliseconds;

        public DateTime NowDateTime => ConvertToDateTime(Now);

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Setup(long remoteTimestamp, TimeSpan remoteBaseUtcOffset)
        {
            _remoteTimestamp = remoteTimestamp;
            _remoteBaseUtcOffset = remoteBaseUtcOffset;
            _stopwatch.Restart();
        }

        public DateTime ConvertToDateTime(long unixTimestamp) =>
            UnixTimestamp.ToDateTime(unixTimestamp) + _remoteBaseUtcOffset;
    }
}
