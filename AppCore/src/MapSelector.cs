/*
 * Picks a map for a game mode and room scheme from the map manager's enabled maps, following a
 * props-mode preference. Start and Stop do nothing.
 */
using Common;
using Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AppCore
{
    /// <summary>
    /// 地图管理
    /// </summary>
    public class MapSelector : Singleton<MapSelector>
    {
        public void Start()
        {

        }

        public void Stop()
        {

        }

        /// <summary>
        /// 匹配地图
        /// </summary>
        public Map Select(GameMode gameMode, string roomScheme, PropsModeOption propsModeOpen)
        {
            var candidates = new List<Map>();

            foreach (var map in Singleton<MapManager>.Instance.Maps.Values)
            {
                // Maps that are disabled, or that differ in mode or scheme, are skipped before the
                // props option is looked at.
                if (map.Enabled && map.GameMode == gameMode && map.RoomScheme == roomScheme)
                {
                    switch (propsModeOpen)
                    {
                        case PropsModeOption.Have:
                            if (!map.IsPropsMode)
                            {
                                // This break only leaves the switch, so the loop goes on to the
                                // next map; Have returns the first props-mode match in the order
                                // Maps.Values yields.
                                break;
                            }

                            return map;

                        case PropsModeOption.NotHave:
                            if (map.IsPropsMode)
                            {
                                break;
                            }
                            // NotHave likewise returns the first matching map that is not a props
                            // map.
                            return map;

                        case PropsModeOption.Rand:
                            // Rand collects every matching map, props map or not, and one is
                            // chosen at random after the loop.
                            candidates.Add(map);
                            break;

                        default:
                            break;
                    }
                }
            }

            // Candidates are collected only for Rand, so other options that find no
            // match return null here.
            if (candidates.Count > 0)
            {
                var candidateIndexResult = SafeRandom.Instance.Next(0, candidates.Count);
                return candidates[candidateIndexResult];
            }

            return null;
        }
    }
}
