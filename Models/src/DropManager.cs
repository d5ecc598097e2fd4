/*
 * Rolls configured drop schemes and records the outcomes as merged rewards in a list the caller
 * supplies. Make looks up a drop define by name, then routes each scheme by type: coin and diamond
 * schemes go to an integer roll, while prop, card, fragment and chapter element schemes go to a
 * string roll. Each roll first passes a percent chance check against the scheme's Probability. It
 * then either adds an amount to the single entry of that type, or picks values and raises
 * per-value counts. The manager keeps no state of its own, so the list passed in carries every
 * result between calls.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Models
{
    /// <summary>
    /// Turns configured drop schemes into merged rewards appended to a caller-owned list.
    /// </summary>
    public class DropManager : Singleton<DropManager>
    {
        public void Start()
        {
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Runs each name in order against the same list, so rewards from several defines merge
        /// together; a name listed twice rolls its define twice.
        /// </summary>
        public void Make(string[] defineNames, List<DropResult> results)
        {
            foreach (var defineName in defineNames)
            {
                Make(defineName, results);
            }
        }

        /// <summary>
        /// Unknown names add nothing. Schemes of other types are skipped. Results already in the
        /// list are merged into, not duplicated.
        /// </summary>
        public void Make(string defineName, List<DropResult> results)
        {
            var define = DefineManager.Instance.GetDefine<DropDefine>(defineName);
            if (define != null)
            {
                foreach (var scheme in define.Schemes)
                {
                    switch (scheme.Type)
                    {
                        case DropType.Coin:
                        case DropType.Diamond:
                            MakeIntScheme(scheme, results);
                            break;
                        case DropType.Props:
                        case DropType.PropsCard:
                        case DropType.PropsCardFragment:
                        case DropType.ChapterElement:
                            MakeStringScheme(scheme, results);
                            break;
                    }
                }
            }
        }

        private void MakeIntScheme(DropScheme scheme, List<DropResult> results)
        {
            // Draws 1..100 inclusive, assuming Next's upper bound is exclusive as with
            // System.Random.
            int probability = SafeRandom.Instance.Next(1, 101);
            // Given the 1..100 draw, a Probability of 100 or more always passes and one of 0 or
            // less never does.
            if (probability <= scheme.Probability)
            {
                // Drops of zero or less are discarded. Repeated drops of one type add into a
                // single entry: 5 then 3 Exp gives one entry with IntValue 8.
                int amount = SafeRandom.Instance.Next(scheme.MinValue, scheme.MaxValue);
                if (amount > 0)
                {
                    var result = GetResultBy(results, scheme.Type);
                    if (result == null)
                    {
                        result = new DropResult()
                        {
                            Type = scheme.Type,
                            IntValue = amount,
                        };
                        results.Add(result);
                    }
                    else
                    {
                        result.IntValue += amount;
                    }
                }
            }
        }

        private void MakeStringScheme(DropScheme scheme, List<DropResult> results)
        {
            // Unlike the integer path, nothing filters the count here: a count of zero or less
            // simply runs no iterations and adds nothing.
            int probability = SafeRandom.Instance.Next(1, 101);
            if (probability <= scheme.Probability)
            {
                // Each count draws a value with replacement, so duplicates raise StrValueCount
                // instead of adding entries.
                int count = SafeRandom.Instance.Next(scheme.MinCount, scheme.MaxCount);
                for (int i = 0; i < count; i++)
                {
                    // Every entry in Values is equally likely, so a value listed twice has double
                    // the chance of being picked.
                    int index = SafeRandom.Instance.Next(0, scheme.Values.Length);
                    string value = scheme.Values[index];
                    var result = GetStringResultBy(results, scheme.Type, value);
                    if (result == null)
                    {
                        result = new DropResult()
                        {
                            Type = scheme.Type,
                            StrValue = value,
                            StrValueCount = 1
                        };
                        results.Add(result);
                    }
                    else
                    {
                        result.StrValueCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Matches on type alone and returns the first hit; the integer path keeps that entry
        /// unique by always merging into it once it exists.
        /// </summary>
        private DropResult GetResultBy(List<DropResult> results, DropType type)
        {
            foreach (var result in results)
            {
                if (result.Type == type)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// String equality here is ordinal and case-sensitive, so values that differ only in case
        /// become separate entries.
        /// </summary>
        private DropResult GetStringResultBy(List<DropResult> results, DropType type, string value)
        {
            foreach (var result in results)
            {
                if (result.Type == type && result.StrValue == value)
                {
                    return result;
                }
            }
            return null;
        }
    }
}
