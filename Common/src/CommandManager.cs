/*
 * A registry that maps command ids, types and type names in both directions. Start fills it from
 * every loaded type tagged with CommandAttribute, and Stop empties it. Lookups return null or 0
 * for anything unregistered.
 */
using System;
using System.Collections.Generic;

namespace Common
{
	public class CommandManager : Singleton<CommandManager>
	{
		//命令类型-命令 Id
		private readonly Dictionary<Type, ushort> _typeIds = new Dictionary<Type, ushort>();
		//命令 Id-命令类型
		private readonly Dictionary<ushort, Type> _idTypes = new Dictionary<ushort, Type>();
		private readonly Dictionary<string, ushort> _nameIds = new Dictionary<string, ushort>();

		public void Start()
		{
			AttributeHelper.Foreach<CommandAttribute>((attribute, type) =>
			{
				// When two types share an id, the one the scan meets first keeps it, and the later
				// one is only logged.
				if (_idTypes.ContainsKey(attribute.Id))
				{
					Singleton<Logger>.Instance.LogWarning("Command {0} - {1} is repeat", type.Name, attribute.Id);
				}
				else
				{
					_idTypes.Add(attribute.Id, type);
					_typeIds.Add(type, attribute.Id);
					_nameIds.Add(type.Name, attribute.Id);
				}
				return true;
			});
		}

		public void Stop()
		{
			_idTypes.Clear();
			_typeIds.Clear();
			_nameIds.Clear();
		}

		public Type GetTypeById(ushort id)
		{
			if (_idTypes.TryGetValue(id, out var type))
			{
				return type;
			}
			return null;
		}

		public ushort GetIdByType(Type type)
		{
			if (_typeIds.TryGetValue(type, out var id))
			{
				return id;
			}
			// 0 is returned both for an unknown type and for a command registered with id 0.
			return 0;
		}

		public ushort GetIdByName(string name)
		{
			if (_nameIds.TryGetValue(name, out var id))
			{
				return id;
			}
			return 0;
		}
	}
}
