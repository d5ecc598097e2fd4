using System;

namespace Common
{
    /// <summary>
    /// Holds one seeded Random so every caller draws from the same reproducible sequence. Instance
    /// is null until Init runs, and calling Init again restarts the sequence.
    /// </summary>
    public static class LogicRandom
    {
        public static Random Instance { get; private set; }

        public static void Init(int seed)
        {
            Instance = new Random(seed);
        }
    }
}
