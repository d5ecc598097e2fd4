/*
 * Handle to a coroutine whose one operation is Destroy.
 */
namespace Common
{
    public interface ILogicCoroutine
    {
        void Destroy();
    }
}
