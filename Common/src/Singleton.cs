/*
 * Creates one T per closed generic type with new T() when that type is first initialized; the
 * setter is private.
 */
namespace Common
{
    public class Singleton<T> where T : new()
    {
        public static T Instance { get; private set; } = new T();
    }
}
