/*
 * Creates a timer of a given TimerType, optionally named and ticking asynchronously.
 */
namespace Common
{
    public interface ITimerFactory
    {
        ITimer Create(TimerType type, string name = "", bool asyncTick = false);
    }
}
