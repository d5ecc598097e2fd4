/*
 * Named store addressed by index, with an OnChanged callback that receives the indexer, an index
 * and two values.
 */
using System;

namespace Common
{
    public interface ISyncIndexer
    {
        string Name { get; }
        Action<ISyncIndexer, int, object, object> OnChanged { get; set; }
        
        object GetValue(int index);
        void SetValue(int index, object value);
    }
}
