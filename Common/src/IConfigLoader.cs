/*
 * Contract for loading a named file and returning its contents as one string.
 */
namespace Common
{
    public interface IConfigLoader
    {
        string Load(string file);
    }
}
