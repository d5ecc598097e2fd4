/*
 * Singleton that loads named room schemes from RoomSchemes.json in Start and serves lookups by
 * name; Start must run before GetSchemeByName, and Stop empties the table.
 */
using System.Collections.Generic;
using Common;

namespace Models
{
	public class RoomSchemeManager : Singleton<RoomSchemeManager>
	{
		private Dictionary<string, RoomScheme> _roomSchemes;

		public void Start()
		{
			_roomSchemes = Singleton<ConfigManager>.Instance.Get<Dictionary<string, RoomScheme>>("RoomSchemes.json");
		}

		public void Stop()
		{
			_roomSchemes.Clear();
		}

		public RoomScheme GetSchemeByName(string name)
		{
			// An unknown name gives null instead of throwing.
			if (_roomSchemes.TryGetValue(name, out var scheme))
			{
				return scheme;
			}
			return null;
		}
	}
}
