/*
 * Which timer implementation a factory should create: system, Unity or logic.
 */
namespace Common
{
    public enum TimerType
    {
        System,
        Unity,
        Logic,
    }
}
