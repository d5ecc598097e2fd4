/*
 * Non-generic list that reports adds, removes and item changes through callbacks and exposes its
 * element type.
 */
using System;
using System.Collections;

namespace Common
{
    public interface ISyncList : IList
    {
        Action<ISyncList, object> OnAdd { get; set; }
        Action<ISyncList, object> OnRemove { get; set; }
        Action<ISyncList, object> OnItemChanged { get; set; }

        Type GetValueType();
    }
}
