/*
 * Pools reusable collections. A base class keeps a stack of free instances and a set of rented
 * ones under one lock, and each subclass supplies how to create and clear its collection kind.
 * Rent pops a free instance or creates one, then records it as rented. Return accepts only
 * instances recorded as rented, clears them and makes them free again. Each subclass exposes one
 * shared Instance per closed generic type, built in its static constructor.
 */
using System.Collections.Generic;

namespace Common
{
	public abstract class CollectionPool<T>
	{
		private readonly object _lock = new object();
		/// <summary>
		/// Free instances are reused last-in, first-out.
		/// </summary>
		private readonly Stack<T> _freeCollections = new Stack<T>();
		/// <summary>
		/// Membership in this set lets Return recognise a rented instance; for these collection
		/// types the default comparer means reference identity.
		/// </summary>
		private readonly HashSet<T> _usedCollections = new HashSet<T>();

		protected abstract T CreateCollection();
		protected abstract void ClearCollection(T collection);

		public T Rent()
		{
			T result;
			lock (_lock)
			{
				if (_freeCollections.Count > 0)
				{
					result = _freeCollections.Pop();
				}
				else
				{
					result = CreateCollection();
				}
				// Recording the instance here lets Return accept it exactly once.
				_usedCollections.Add(result);
			}
			return result;
		}

		public void Return(T collection)
		{
			if (collection == null)
			{
				return;
			}
			lock (_lock)
			{
				// Returning the same instance twice, or one this pool never rented, fails this
				// check and is ignored, so no collection ever sits on the free stack twice.
				if (_usedCollections.Remove(collection))
				{
					try
					{
						ClearCollection(collection);
					}
					finally
					{
						// The push happens in finally so that an instance already removed from the
						// rented set is not lost if clearing throws.
						_freeCollections.Push(collection);
					}
				}
			}
		}
	}

	public class ListPool<T> : CollectionPool<List<T>>
	{
		/// <summary>
		/// Set once by the static constructor; each element type gets its own pool, so
		/// ListPool&lt;int&gt; and ListPool&lt;string&gt; share nothing.
		/// </summary>
		public static ListPool<T> Instance { get; private set; }
		static ListPool()
		{
			Instance = new ListPool<T>();
		}

		protected override List<T> CreateCollection()
		{
			return new List<T>();
		}

		protected override void ClearCollection(List<T> collection)
		{
			// Clear empties the list but keeps its capacity, so a reused list does not have to
			// grow again.
			collection.Clear();
		}
	}

	public class SortedListPool<TKey, TValue> : CollectionPool<SortedList<TKey, TValue>>
	{
		public static SortedListPool<TKey, TValue> Instance { get; private set; }
		static SortedListPool()
		{
			Instance = new SortedListPool<TKey, TValue>();
		}

		protected override SortedList<TKey, TValue> CreateCollection()
		{
			return new SortedList<TKey, TValue>();
		}

		protected override void ClearCollection(SortedList<TKey, TValue> collection)
		{
			collection.Clear();
		}
	}

	public class DictionaryPool<TKey, TValue> : CollectionPool<Dictionary<TKey, TValue>>
	{
		public static DictionaryPool<TKey, TValue> Instance { get; private set; }
		static DictionaryPool()
		{
			Instance = new DictionaryPool<TKey, TValue>();
		}

		protected override Dictionary<TKey, TValue> CreateCollection()
		{
			return new Dictionary<TKey, TValue>();
		}

		protected override void ClearCollection(Dictionary<TKey, TValue> collection)
		{
			collection.Clear();
		}
	}

	public class SortedDictionaryPool<TKey, TValue> : CollectionPool<SortedDictionary<TKey, TValue>>
	{
		public static SortedDictionaryPool<TKey, TValue> Instance { get; private set; }
		static SortedDictionaryPool()
		{
			Instance = new SortedDictionaryPool<TKey, TValue>();
		}

		protected override SortedDictionary<TKey, TValue> CreateCollection()
		{
			return new SortedDictionary<TKey, TValue>();
		}

		protected override void ClearCollection(SortedDictionary<TKey, TValue> collection)
		{
			collection.Clear();
		}
	}

	public class HashSetPool<T> : CollectionPool<HashSet<T>>
	{
		public static HashSetPool<T> Instance { get; private set; }
		static HashSetPool()
		{
			Instance = new HashSetPool<T>();
		}

		protected override HashSet<T> CreateCollection()
		{
			return new HashSet<T>();
		}

		protected override void ClearCollection(HashSet<T> collection)
		{
			collection.Clear();
		}
	}

	public class SortedSetPool<T> : CollectionPool<SortedSet<T>>
	{
		public static SortedSetPool<T> Instance { get; private set; }
		static SortedSetPool()
		{
			Instance = new SortedSetPool<T>();
		}

		protected override SortedSet<T> CreateCollection()
		{
			return new SortedSet<T>();
		}

		protected override void ClearCollection(SortedSet<T> collection)
		{
			collection.Clear();
		}
	}

	public class LinkedListPool<T> : CollectionPool<LinkedList<T>>
	{
		public static LinkedListPool<T> Instance { get; private set; }
		static LinkedListPool()
		{
			Instance = new LinkedListPool<T>();
		}

		protected override LinkedList<T> CreateCollection()
		{
			return new LinkedList<T>();
		}

		protected override void ClearCollection(LinkedList<T> collection)
		{
			collection.Clear();
		}
	}

	public class QueuePool<T> : CollectionPool<Queue<T>>
	{
		public static QueuePool<T> Instance { get; private set; }
		static QueuePool()
		{
			Instance = new QueuePool<T>();
		}

		protected override Queue<T> CreateCollection()
		{
			return new Queue<T>();
		}

		protected override void ClearCollection(Queue<T> collection)
		{
			collection.Clear();
		}
	}

	public class StackPool<T> : CollectionPool<Stack<T>>
	{
		public static StackPool<T> Instance { get; private set; }
		static StackPool()
		{
			Instance = new StackPool<T>();
		}

		protected override Stack<T> CreateCollection()
		{
			return new Stack<T>();
		}

		protected override void ClearCollection(Stack<T> collection)
		{
			collection.Clear();
		}
	}
}
