/*
 * Contract for objects that save their state to a stream and load it back from one.
 */
using System.IO;

namespace Common
{
    public interface IStreamPersistAble
    {
        void SaveToStream(Stream stream);
        void LoadFromStream(Stream stream);
    }
}
