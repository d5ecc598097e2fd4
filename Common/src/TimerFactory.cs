/*
 * Holds a globally settable ITimerFactory, which is null until some code assigns it.
 */
namespace Common
{
    public static class TimerFactory
    {
        private static ITimerFactory _instance;

        public static ITimerFactory Instance
        {
            get => _instance;
            set => _instance = value;
        }
    }
}
