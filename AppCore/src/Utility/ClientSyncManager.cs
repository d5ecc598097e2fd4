/*
 * Mirrors server-side sync objects on the client. Every registered object sits in a flat map by
 * SyncId. AddSyncObject and RemoveSyncObject walk properties tagged with ClientSyncMemberAttribute
 * and recurse into nested objects, dictionary values and list items, so every object reachable
 * from a root is indexed. Start registers serializers and network handlers, and Stop unregisters
 * the handlers. Each handler finds its target by SyncId and a property by name: updates set a
 * value, adds deserialize an item, insert it and index its subtree, and removes take it out and
 * unindex its subtree.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace AppCore.Utility
{
    public class ClientSyncManager : Singleton<ClientSyncManager>
    {
        /// <summary>
        /// Flat index of registered objects at any depth, so a message can address a nested object
        /// by its SyncId alone.
        /// </summary>
        private readonly Dictionary<long, IClientSyncObject> _syncObjects = new Dictionary<long, IClientSyncObject>();
        public void Start()
        {
            // Serializers are registered first so that add messages can be deserialized once the
            // handlers are live.
            ClientSyncObjectSerializerRegister.Register();
            // Each handler is bound to one message type, one per container kind and action.
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncUpdateMsg>(HandleClientSyncUpdateMsg);

            NetClientServiceManager.Instance.RegisterHandler<ClientSyncIntKeyDictionaryAddMsg>(HandleClientSyncIntKeyDictionaryAddMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncIntKeyDictionaryRemoveMsg>(HandleClientSyncIntKeyDictionaryRemoveMsg);

            NetClientServiceManager.Instance.RegisterHandler<ClientSyncLongKeyDictionaryAddMsg>(HandleClientSyncLongKeyDictionaryAddMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncLongKeyDictionaryRemoveMsg>(HandleClientSyncLongKeyDictionaryRemoveMsg);

            NetClientServiceManager.Instance.RegisterHandler<ClientSyncStrKeyDictionaryAddMsg>(HandleClientSyncStrKeyDictionaryAddMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncStrKeyDictionaryRemoveMsg>(HandleClientSyncStrKeyDictionaryRemoveMsg);

            NetClientServiceManager.Instance.RegisterHandler<ClientSyncListAddMsg>(HandleClientSyncListAddMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncListRemoveMsg>(HandleClientSyncListRemoveMsg);
        }

        public void Stop()
        {
            // Handlers are unregistered by message type; the index of sync objects is kept.
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncUpdateMsg>();

            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncIntKeyDictionaryAddMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncIntKeyDictionaryRemoveMsg>();

            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncLongKeyDictionaryAddMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncLongKeyDictionaryRemoveMsg>();

            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncStrKeyDictionaryAddMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncStrKeyDictionaryRemoveMsg>();

            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncListAddMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncListRemoveMsg>();
        }

        /// <summary>
        /// Null is ignored, which lets the walk pass as-casts of property values, dictionary values
        /// and list items that are null or not sync objects. A SyncId already in the map makes
        /// Dictionary.Add throw before the subtree is walked.
        /// </summary>
        public void AddSyncObject(IClientSyncObject syncObject)
        {
            if (syncObject != null)
            {
                // The parent is indexed before its children.
                _syncObjects.Add(syncObject.SyncId, syncObject);
                PropertyHelper.Foreach(syncObject.GetType(), property =>
                {
                    // Properties without the attribute, or with a type not handled below, are
                    // skipped.
                    if (property.GetCustomAttribute<ClientSyncMemberAttribute>(true) is ClientSyncMemberAttribute attr)
                    {
                        // Each container kind is cast to its own interface; a value of another
                        // type skips the case.
                        switch (attr.Type)
                        {
                            case SyncMemberType.SyncObject:
                                // A nested sync object is indexed together with its own subtree.
                                AddSyncObject(property.GetValue(syncObject) as IClientSyncObject);
                                break;
                            case SyncMemberType.IntKeyDictionary:
                                if (property.GetValue(syncObject) is IIntKeySyncDictionary intKeyDictionary)
                                {
                                    // Only values are indexed; keys play no part.
                                    intKeyDictionary.Foreach((key, value) =>
                                    {
                                        AddSyncObject(value as IClientSyncObject);
                                        return true;
                                    });
                                }
                                break;
                            case SyncMemberType.LongKeyDictionary:
                                if (property.GetValue(syncObject) is ILongKeySyncDictionary longKeyDictionary)
                                {
                                    longKeyDictionary.Foreach((key, value) =>
                                    {
                                        AddSyncObject(value as IClientSyncObject);
                                        return true;
                                    });

                                }
                                break;
                            case SyncMemberType.StrKeyDictionary:
                                if (property.GetValue(syncObject) is IStrKeySyncDictionary strKeyDictionary)
                                {
                                    strKeyDictionary.Foreach((key, value) =>
                                    {
                                        AddSyncObject(value as IClientSyncObject);
                                        return true;
                                    });
                                }
                                break;
                            case SyncMemberType.List:
                                if (property.GetValue(syncObject) is ISyncList syncList)
                                {
                                    // Each list item is indexed in turn, each one's subtree
                                    // completed before the next item.
                                    foreach (var item in syncList)
                                    {
                                        AddSyncObject(item as IClientSyncObject);
                                    }
                                }
                                break;
                            default: break;
                        }
                    }
                    return true;
                });
            }
        }

        /// <summary>
        /// Mirror of AddSyncObject: it unindexes the object and its whole subtree by reading the
        /// current property values, so it must run while the children are still attached to the
        /// object. An id not in the map is skipped by Dictionary.Remove, and the walk still runs.
        /// </summary>
        public void RemoveSyncObject(IClientSyncObject syncObject)
        {
            if (syncObject != null)
            {
                // The object is removed first, then the walk unindexes its nested objects.
                _syncObjects.Remove(syncObject.SyncId);
                PropertyHelper.Foreach(syncObject.GetType(), property =>
                {
                    if (property.GetCustomAttribute<ClientSyncMemberAttribute>(true) is ClientSyncMemberAttribute attr)
                    {
                        switch (attr.Type)
                        {
                            case SyncMemberType.SyncObject:
                                RemoveSyncObject(property.GetValue(syncObject) as IClientSyncObject);
                                break;
                            case SyncMemberType.IntKeyDictionary:
                                if (property.GetValue(syncObject) is IIntKeySyncDictionary intKeyDictionary)
                                {
                                    intKeyDictionary.Foreach((key, value) =>
                                    {
                                        RemoveSyncObject(value as IClientSyncObject);
                                        return true;
                                    });
                                }
                                break;
                            case SyncMemberType.LongKeyDictionary:
                                if (property.GetValue(syncObject) is ILongKeySyncDictionary longKeyDictionary)
                                {
                                    longKeyDictionary.Foreach((key, value) =>
                                    {
                                        RemoveSyncObject(value as IClientSyncObject);
                                        return true;
                                    });
                                }
                                break;
                            case SyncMemberType.StrKeyDictionary:
                                if (property.GetValue(syncObject) is IStrKeySyncDictionary strKeyDictionary)
                                {
                                    strKeyDictionary.Foreach((key, value) =>
                                    {
                                        RemoveSyncObject(value as IClientSyncObject);
                                        return true;
                                    });
                                }
                                break;
                            case SyncMemberType.List:
                                if (property.GetValue(syncObject) is ISyncList syncList)
                                {
                                    foreach (var item in syncList)
                                    {
                                        RemoveSyncObject(item as IClientSyncObject);
                                    }
                                }
                                break;
                            default: break;
                        }
                    }
                    return true;
                });
            }
        }

        /// <summary>
        /// Lookup by id lets remove handlers unindex an item already taken out of its container,
        /// including its nested objects; an unknown id does nothing.
        /// </summary>
        private void RemoveSyncObject(long syncId)
        {
            if (_syncObjects.TryGetValue(syncId, out var syncObject))
            {
                RemoveSyncObject(syncObject);
            }
        }

        /// <summary>
        /// Returns null for an unknown id, so every handler drops messages for objects it does not
        /// hold.
        /// </summary>
        private IClientSyncObject GetSyncObject(long syncId)
        {
            if (_syncObjects.TryGetValue(syncId, out var syncObject))
            {
                return syncObject;
            }
            return null;
        }

        /// <summary>
        /// An Index below zero sets the whole property by name. Zero or above sets one element of
        /// an indexer property: Index 2 calls indexer.SetValue(2, Value). A property that is not an
        /// ISyncIndexer leaves the message unapplied.
        /// </summary>
        private void HandleClientSyncUpdateMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ClientSyncUpdateMsg>();
            if (GetSyncObject(msg.SyncId) is IClientSyncObject syncObject)
            {
                if (msg.Index < 0)
                {
                    syncObject.SetValue(msg.PropertyName, msg.Value);
                }
                else
                {
                    // GetValue fetches the container property by name; a null or mismatched value
                    // ignores the message.
                    if(syncObject.GetValue(msg.PropertyName) is ISyncIndexer indexer)
                    {
                        indexer.SetValue(msg.Index, msg.Value);
                    }
                }
            }
        }

        private void HandleClientSyncIntKeyDictionaryAddMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ClientSyncIntKeyDictionaryAddMsg>();
            // Both conditions must hold: the owner is indexed and the named property is an
            // int-keyed sync dictionary. Otherwise the message is ignored.
            if (GetSyncObject(msg.SyncId) is IClientSyncObject syncObject &&
                syncObject.GetValue(msg.PropertyName) is IIntKeySyncDictionary intKeyDictionary)
            {
                // The dictionary's value type tells the serializer what to build from the bytes.
                var item = ClientSyncObjectSerializer.Deserialize(intKeyDictionary.GetValueType(), msg.ObjectBytes);
                intKeyDictionary.Add(msg.Key, item);
                // Indexed after insertion so that later messages for the item or its nested
                // objects find them.
                AddSyncObject(item);
            }
        }

        private void HandleClientSyncIntKeyDictionaryRemoveMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ClientSyncIntKeyDictionaryRemoveMsg>();
            if (GetSyncObject(msg.SyncId) is IClientSyncObject syncObject &&
                syncObject.GetValue(msg.PropertyName) is IIntKeySyncDictionary intKeyDictionary)
            {
                // The key removes the entry and ItemSyncId unindexes the item; both come from the
                // message.
                intKeyDictionary.Remove(msg.Key);
                RemoveSyncObject(msg.ItemSyncId);
            }
        }

        /// <summary>
        /// Same flow as the int-keyed add, with a long key.
        /// </summary>
        private void HandleClientSyncLongKeyDictionaryAddMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ClientSyncLongKeyDictionaryAddMsg>();
            if (GetSyncObject(msg.SyncId) is IClientSyncObject syncObject &&
                syncObject.GetValue(msg.PropertyName) is ILongKeySyncDictionary longKeyDictionary)
            {
                var item = ClientSyncObjectSerializer.Deserialize(longKeyDictionary.GetValueType(), msg.ObjectBytes);
                longKeyDictionary.Add(msg.Key, item);
                AddSyncObject(item);
            }
        }

        /// <summary>
        /// Same flow as the int-keyed remove, with a long key.
        /// </summary>
        private void HandleClientSyncLongKeyDictionaryRemoveMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ClientSyncLongKeyDictionaryRemoveMsg>();
            if (GetSyncObject(msg.SyncId) is IClientSyncObject syncObject &&
                syncObject.GetValue(msg.PropertyName) is ILongKeySyncDictionary longKeyDictionary)
            {
                longKeyDictionary.Remove(msg.Key);
                RemoveSyncObject(msg.ItemSyncId);
            }
        }

        /// <summary>
        /// Same flow as the int-keyed add, with a string key.
        /// </summary>
        private void HandleClientSyncStrKeyDictionaryAddMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ClientSyncStrKeyDictionaryAddMsg>();
            if (GetSyncObject(msg.SyncId) is IClientSyncObject syncObject &&
                syncObject.GetValue(msg.PropertyName) is IStrKeySyncDictionary strKeyDictionary)
            {
                var item = ClientSyncObjectSerializer.Deserialize(strKeyDictionary.GetValueType(), msg.ObjectBytes);
                strKeyDictionary.Add(msg.Key, item);
                AddSyncObject(item);
            }
        }

        /// <summary>
        /// Same flow as the int-keyed remove, with a string key.
        /// </summary>
        private void HandleClientSyncStrKeyDictionaryRemoveMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ClientSyncStrKeyDictionaryRemoveMsg>();
            if (GetSyncObject(msg.SyncId) is IClientSyncObject syncObject &&
                syncObject.GetValue(msg.PropertyName) is IStrKeySyncDictionary strKeyDictionary)
            {
                strKeyDictionary.Remove(msg.Key);
                RemoveSyncObject(msg.ItemSyncId);
            }
        }

        private void HandleClientSyncListAddMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ClientSyncListAddMsg>();
            // Ignored unless the owner is indexed and the named property is a sync list.
            if (GetSyncObject(msg.SyncId) is IClientSyncObject syncObject &&
                syncObject.GetValue(msg.PropertyName) is ISyncList list)
            {
                // The item is appended at the end of the list; the message carries no position.
                var item = ClientSyncObjectSerializer.Deserialize(list.GetValueType(), msg.ObjectBytes);
                list.Add(item);
                AddSyncObject(item);
            }
        }

        private void HandleClientSyncListRemoveMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ClientSyncListRemoveMsg>();
            if (GetSyncObject(msg.SyncId) is IClientSyncObject syncObject &&
                syncObject.GetValue(msg.PropertyName) is ISyncList list)
            {
                // A linear scan removes only the first item whose SyncId matches. If none does,
                // the list is unchanged.
                for (int i = 0; i < list.Count; i++)
                {
                    if ((list[i] as IClientSyncObject).SyncId == msg.ItemSyncId)
                    {
                        list.RemoveAt(i);
                        break;
                    }
                }
                // Runs after the list removal, and even when no item matched.
                RemoveSyncObject(msg.ItemSyncId);
            }
        }
    }
}
