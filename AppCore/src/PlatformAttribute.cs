/*
 * Marks classes that PlatformManager can select as the platform by type name.
 */
using System;

namespace AppCore
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PlatformAttribute : Attribute
    {
        public PlatformAttribute()
        {

        }
    }
}
