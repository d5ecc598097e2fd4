/*
 * Named collection read and written by index as objects, reporting its count and element type.
 */
using System;

namespace Common
{
    public interface ISqlIndexer
    {
        string Name { get; }
        int Count { get; }
        object GetValue(int index);
        void SetValue(int index, object value);
        Type GetValueType();
    }
}
