/*
 * Gives each thread its own Random, seeded from a new Guid's hash code, so no instance is shared
 * between threads.
 */
using System;
using System.Threading;

namespace Common
{
    public static class SafeRandom
    {
        private static readonly ThreadLocal<Random> _instance = new ThreadLocal<Random>(() => new Random(Guid.NewGuid().GetHashCode()));

        public static Random Instance => _instance.Value;
    }
}
