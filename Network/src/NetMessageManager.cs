/*
 * Builds lookup tables from NetMessageAttribute ids to struct types and names by scanning the
 * given assemblies when Start is called. When two types claim the same id, the first stays and the
 * other is only logged. When two types share a name, the name maps to the first id seen. Lookups
 * return null or 0 for unknown keys, and 0 is also the attribute's default id.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Network
{
    public class NetMessageManager : Singleton<NetMessageManager>
    {
        private readonly Dictionary<ushort, Type> _idTypes = new Dictionary<ushort, Type>();
        private readonly Dictionary<Type, ushort> _typeIds = new Dictionary<Type, ushort>();
        private readonly Dictionary<string, ushort> _nameIds = new Dictionary<string, ushort>();
        
        public void Start(string[] assemblyStrings)
        {
            AttributeHelper.Foreach<NetMessageAttribute>(assemblyStrings, (attribute, type) =>
            {
                if (_idTypes.ContainsKey(attribute.Id))
                {
                    Logger.Instance.LogWarning("Net message {0} - {1} is repeat", type.Name, attribute.Id);
                }
                else
                {
                    _idTypes.Add(attribute.Id, type);
                    _typeIds.Add(type, attribute.Id);
                    if (!_nameIds.ContainsKey(type.Name))
                    {
                        _nameIds.Add(type.Name, attribute.Id);
                    }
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

        public string GetNameById(ushort id)
        {
            var type = GetTypeById(id);

            if (type != null)
            {
                return type.Name;
            }

            return null;
        }

        public ushort GetIdByType(Type type)
        {
            if (_typeIds.TryGetValue(type, out var id))
            {
                return id;
            }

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
