// Stand-in for the QQ game hall's SDK (IGG.SDK): the open params the hall starts the game with, read from the command line, and the hall connection's Init and Uninit.
using System;

namespace IGG.SDK
{
    /// <summary>
    /// The hall starts the game with one argument `ID=&lt;openid&gt;,Key=&lt;openkey&gt;,PROCPARA=&lt;...&gt;`; Init reads it.
    /// Without it the three stay empty.
    /// </summary>
    public static class QQGameHallOpenParams
    {
        /// <summary>The command line Init reads: the process's, unless the host set another.</summary>
        public static Func<string[]> CommandLine { get; set; } = Environment.GetCommandLineArgs;

        public static string Id { get; private set; } = string.Empty;
        public static string Key { get; private set; } = string.Empty;
        public static string ProcPara { get; private set; } = string.Empty;

        public static void Init()
        {
            Id = Key = ProcPara = string.Empty;
            foreach (var arg in CommandLine())
            {
                if (!arg.StartsWith("ID=", StringComparison.Ordinal))
                    continue;
                // PROCPARA comes last and keeps the rest, commas and all.
                var procPara = arg.IndexOf(",PROCPARA=", StringComparison.Ordinal);
                if (procPara >= 0)
                    ProcPara = arg.Substring(procPara + ",PROCPARA=".Length);
                foreach (var pair in (procPara >= 0 ? arg.Substring(0, procPara) : arg).Split(','))
                {
                    if (pair.StartsWith("ID=", StringComparison.Ordinal))
                        Id = pair.Substring(3);
                    else if (pair.StartsWith("Key=", StringComparison.Ordinal))
                        Key = pair.Substring(4);
                }
            }
        }
    }

    /// <summary>The connection to the hall that started the game; here it is only logged.</summary>
    public static class QQGameHall
    {
        public static void Init(string procPara)
        {
            UnityEngine.Debug.Log("QQ game hall: connected (PROCPARA=" + procPara + ")");
        }

        public static void Uninit()
        {
            UnityEngine.Debug.Log("QQ game hall: disconnected");
        }
    }
}
