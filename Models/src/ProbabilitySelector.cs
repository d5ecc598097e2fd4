/*
 * Picks items at random in proportion to integer weights. Add stacks each item as a half-open
 * range from Begin to End, directly after the previous item's range. Select draws a number from 0
 * up to TotalPercent and returns the item whose range holds it. Clear empties the ranges and
 * resets the total. The file also declares the card-fragment type enum.
 */
using Common;
using System.Collections.Generic;

namespace Models
{
    public class ProbabilitySelector<T>
    {
        public int TotalPercent
        {
            get;
            private set;
        }

        public void Add(T data, int percent)
        {
            // Starting each new range at the last item's End keeps the ranges contiguous: for
            // example, weights 30 and 70 give [0,30) and [30,100), with TotalPercent 100.
            if (_items.Count > 0)
            {
                var lastItem = _items[_items.Count - 1];
                var item = new Item()
                {
                    Data = data,
                    Begin = lastItem.End,
                    End = lastItem.End + percent
                };
                _items.Add(item);
            }
            else
            {
                _items.Add(new Item()
                {
                    Data = data,
                    Begin = 0,
                    End = percent
                });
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
            // With those ranges, a draw of 29 picks the first item, and a draw of 30 picks the
            // second.
            var value = SafeRandom.Instance.Next(0, TotalPercent);
            for (int i = 0; i < _items.Count; ++i)
            {
                var item = _items[i];
                if (value >= item.Begin && value < item.End)
                    return item.Data;
            }

            // Returns the type's default when no range contains the drawn value.
            return default(T);
        }

        private class Item
        {
            public T Data { get; set; }
            public int Begin { get; set; }
            public int End { get; set; }
        }

        private readonly List<Item> _items = new List<Item>();
    }

    public enum PropsCardFragmentType
    {
        /// <summary>
        /// 未定义(数据不合法)
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// 普通碎片
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 稀有碎片
        /// </summary>
        Rare = 2,

        /// <summary>
        /// 特殊碎片(用于合成功能)
        /// </summary>
        Special = 3,
    }
}
