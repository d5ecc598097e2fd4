/*
 * Keeps a fixed-step logic clock in milliseconds that advances only through AddInterval, by 33 ms
 * per call.
 */
namespace Common
{
    public static class LogicTime
    {
        public const long Interval = 33;
        public const float IntervalSeconds = 0.033f;

        public static long Now { get; private set; }

        /// <summary>
        /// 以秒为单位
        /// </summary>
        public static float NowSeconds => Now / 1000f;

        /// <summary>
        /// After 30 calls Now is 990 and NowSeconds is 0.99; IntervalSeconds is Interval expressed
        /// in seconds.
        /// </summary>
        public static void AddInterval()
        {
            Now += Interval;
        }
    }
}
