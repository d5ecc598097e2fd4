/*
 * Marks a class as an entity type that DefineManager indexes by its short name.
 */
using System;

namespace Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class EntityAttribute : Attribute
    {
        public EntityAttribute()
        {
        }
    }
}
