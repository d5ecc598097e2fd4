/*
 * Loads named config files through the loader that Start sets, parses each as JSON once and caches
 * the result per file name under a lock. A file the loader cannot find is cached as null, so later
 * calls return null without asking the loader again.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace Common
{
	public class ConfigManager : Singleton<ConfigManager>
	{
		private IConfigLoader _loader;

		private readonly Dictionary<string, Item> _items = new Dictionary<string, Item>();
		private readonly object _lock = new object();

		public void Start(IConfigLoader loader)
		{
			_loader = loader;
		}

		public void Stop()
		{
			_items.Clear();
			_loader = null;
		}

		public T Get<T>(string file) where T : class
		{
			lock (_lock)
			{
				if (!_items.TryGetValue(file, out var item))
				{
					item = Load(file);
					_items.Add(file, item);
				}
				if (item == null)
					return null;
				if (item.Object == null)
					item.Object = item.Token.ToObject<T>();
				return item.Object as T;
			}
		}

		public JToken Get(string file)
		{
			lock (_lock)
			{
				if (!_items.TryGetValue(file, out var item))
				{
					item = Load(file);
					_items.Add(file, item);
				}
				return item?.Token;
			}
		}

		public T Create<T>(string file) where T : class
		{
			lock (_lock)
			{
				if (!_items.TryGetValue(file, out var item))
				{
					item = Load(file);
					_items.Add(file, item);
				}
				// Converts anew on every call, so each caller gets its own object rather than the
				// cached one.
				return item?.Token.ToObject<T>();
			}
		}

		private Item Load(string file)
		{
			var content = _loader.Load(file);
			if (content != null)
			{
				return new Item { Token = JToken.Parse(content) };
			}
			Singleton<Logger>.Instance.LogError("Config file not found: {0}", file);
			return null;
		}

		private class Item
		{
			public JToken Token { get; set; }
			public object Object { get; set; }
		}
	}
}
