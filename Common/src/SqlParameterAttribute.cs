/*
 * Property attribute giving a SQL parameter kind (Simple by default) and a maximum count (0 by
 * default).
 */
using System;

namespace Common
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SqlParameterAttribute : Attribute
    {
        public SqlParameterType Type { get; }
        public int MaxCount { get; }
        
        public SqlParameterAttribute(SqlParameterType type = SqlParameterType.Simple, int maxCount = 0)
        {
            Type = type;
            MaxCount = maxCount;
        }
    }
}
