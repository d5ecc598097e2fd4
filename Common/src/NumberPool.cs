/*
 * Hands out unique values of T produced from a seed, reusing returned values in first-in first-out
 * order before generating new ones; one lock guards all state. Example with seed 1 and next x+1:
 * Rent gives 1, Rent gives 2, Return 1, Rent gives 1 again, and the next Rent gives 3.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class NumberPool<T>
    {
        public NumberPool(T seed, Func<T, T> nextSeed)
        {
            _seed = seed;
            _nextSeed = nextSeed;
        }
        public T Rent()
        {
            lock (_lock)
            {
                if (_freeItems.Count > 0)
                {
                    var item = _freeItems.Dequeue();
                    _usedItems.Add(item);
                    return item;
                }

                var current = _seed;
                _usedItems.Add(_seed);
                _seed = _nextSeed(_seed);
                return current;
            }
        }

        public void Return(T item)
        {
            lock (_lock)
            {
                // Only values currently rented are queued, so returning a value twice, or one
                // never rented, is ignored.
                if (_usedItems.Remove(item))
                {
                    _freeItems.Enqueue(item);
                }
            }
        }

        private T _seed;
        private readonly Func<T, T> _nextSeed;
        private readonly object _lock = new object();
        private readonly Queue<T> _freeItems = new Queue<T>();
        private readonly HashSet<T> _usedItems = new HashSet<T>();
    }
}
