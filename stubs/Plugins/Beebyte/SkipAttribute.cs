// Stand-in for the Beebyte obfuscator's [Skip] attribute (Beebyte.Obfuscator.SkipAttribute): marks code the obfuscator leaves alone; metadata only.
using System;

namespace Beebyte.Obfuscator
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class SkipAttribute : Attribute
    {
    }
}
