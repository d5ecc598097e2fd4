/*
 * Weighted random choice. Add stacks each item's weight into a half-open range [Begin, End)
 * starting right after the previous item's range. Select draws an integer in [0, TotalPercent) and
 * returns the item whose range holds it. Example: Add(A, 30) then Add(B, 70) gives A the range
 * [0,30) and B the range [30,100), so a draw of 45 picks B.
 */
using System.Collections.Generic;

namespace Common
{
    public class ProbabilitySelector<T>
    {
        private class Item
        {
            public T Data { get; set; }
            public int Begin { get; set; }
            public int End { get; set; }
        }

        public int TotalPercent { get; private set; }
        
        private readonly List<Item> _items = new List<Item>();

        public void Add(T data, int percent)
        {
            if (_items.Count > 0)
            {
                var item = _items[_items.Count - 1];
                var temp = new Item()
                {
                    Data = data,
                    Begin = item.End,
                    End = item.End + percent
                };
                _items.Add(temp);
            }
            else
            {
                _items.Add(new Item() {Data = data, Begin = 0, End = percent});
            }

            TotalPercent += percent;
        }

        public void Clear()
        {
            _items.Clear();
            TotalPercent = 0;
        }
        
        public T Select()
        {
            // With no items, TotalPercent is 0, Next(0, 0) returns 0 and no range matches, so
            // default is returned. A negative total makes Next throw. An item with weight 0 has an
            // empty range and is never picked.
            var next = SafeRandom.Instance.Next(0, TotalPercent);
            for (int i = 0; i < _items.Count; ++i)
            {
                var itemA = _items[i];
                if (next >= itemA.Begin && next < itemA.End)
                {
                    return itemA.Data;
                }
            }
            return default;
        }
    }
}
