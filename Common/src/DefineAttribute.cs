/*
 * Marks a class whose instances are loaded from the config file named by FileName.
 */
using System;

namespace Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DefineAttribute : Attribute
    {
        public string FileName { get; set; }

        public DefineAttribute(string fileName)
        {
            FileName = fileName;
        }
    }
}
