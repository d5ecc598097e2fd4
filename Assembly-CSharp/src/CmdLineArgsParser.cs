/*
 * Returns the argument that follows the first exact match of name on the process command line. It
 * returns an empty string when the name is absent or is the last argument.
 */
using System;

public static class CmdLineArgsParser
{
    public static string GetOptionValue(string name)
    {
        string[] args = Environment.GetCommandLineArgs();
        int valueIndex = -1;
        for (int i = 0; i < args.GetLength(0); ++i)
        {
            var arg = args[i];
            if (arg.Equals(name))
            {
                valueIndex = i + 1;
                break;
            }
        }
        if (valueIndex > 0 && valueIndex < args.GetLength(0))
        {
            return args[valueIndex];
        }
        else
        {
            return "";
        }
    }
}
