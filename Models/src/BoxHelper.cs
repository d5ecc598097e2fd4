/*
 * Drops a box for a player by weighted selection over the box definitions.
 */
using System;
using Common;

namespace Models
{
    public static class BoxHelper
    {
        private static readonly ProbabilitySelector<BoxDefine> _boxSelector = new ProbabilitySelector<BoxDefine>();

        /// <summary>
        /// Returns null once the player holds four boxes; definitions whose per-player limit count
        /// has reached MaxCount are left out.
        /// </summary>
        public static BoxDefine Drop(Player player, bool forceDrop = false)
        {
            if (player.Boxes.Count >= 4)
            {
                return null;
            }
            _boxSelector.Clear();
            Common.Singleton<DefineManager>.Instance.ForeachDefines<BoxDefine>(define =>
            {
                if (player.BoxLimits.TryGetValue(define.Name, out BoxLimit limited))
                {
                    if (limited.Count < define.MaxCount)
                    {
                        _boxSelector.Add(define, define.Probability);
                    }
                }
                else
                {
                    _boxSelector.Add(define, define.Probability);
                }
                return true;
            });
            // A forced drop selects only among eligible boxes; otherwise weight short of 100 goes
            // to a null entry, e.g. weights totaling 30 add null with weight 70.
            if (forceDrop)
            {
                return _boxSelector.Select();
            }
            var remain = 100 - _boxSelector.TotalPercent;
            if (remain > 0)
            {
                _boxSelector.Add(null, remain);
            }
            return _boxSelector.Select();
        }
    }
}
