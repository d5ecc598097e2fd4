/*
 * Picks one stored object at random, weighted by its probability. Add lays the items' weights end
 * to end as half-open intervals, and Select draws a scaled random number and returns the item
 * whose interval holds it.
 */
using System;
using System.Collections.Generic;

namespace Common
{
	public class RandomSelector
	{
		private class Item
		{
            public Object Data { get; set; }
			public double Begin { get; set; }
			public double End { get; set; }
		}

        private readonly List<Item> _items = new List<Item>();

        public void Add(Object data, double probability)
        {
            // Adding A with 0.2 and then B with 0.3 gives A the interval [0, 0.2) and B the
            // interval [0.2, 0.5).
            if (_items.Count > 0)
            {
                Item lastOne = _items[_items.Count - 1];
                Item newOne = new Item
                {
                    Data = data,
                    Begin = lastOne.End,
                    End = lastOne.End + probability,
                };
                _items.Add(newOne);
            }
            else
            {
                _items.Add(new Item { Data = data, Begin = 0, End = probability });
            }
        }

        public void Clear()
        {
            _items.Clear();
        }

        public Object Select(double maxProbability)
        {
            double r = SafeRandom.Instance.NextDouble() * maxProbability;
            foreach (var item in _items)
            {
                if (r >= item.Begin && r < item.End)
                {
                    return item.Data;
                }
            }
            // Reached when the draw lands at or past the last End, for example r = 0.7 with the
            // totals above, or when no items were added.
            return null;
        }
	}
}
