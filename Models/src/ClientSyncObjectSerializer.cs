/*
 * Maps each registered sync-object type to a MessagePack serializer for that exact type, so
 * objects can be turned into bytes and back through one static entry point.
 * ClientSyncObjectSerializerRegister.Register fills the table once at startup, and it must run
 * before any Serialize or Deserialize call. Serialize picks the serializer from the object's
 * runtime type. Deserialize needs the caller to pass the type, because the bytes hold no type tag.
 * Unregistered types give null in both directions.
 */
using Common;
using MessagePack;
using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// Binds the non-generic interface to MessagePack's generic API for one concrete type T.
    /// </summary>
    public class ClientSyncObjectSerializer<T> : IClientSyncObjectSerializer where T : class
    {
        public byte[] Serialize(IClientSyncObject syncObject)
        {
            // The `as T` cast yields null when the object is not a T, so MessagePack then
            // serializes a null value instead of throwing.
            return MessagePackSerializer.Serialize(syncObject as T);
        }

        public IClientSyncObject Deserialize(byte[] bytes)
        {
            // If T does not implement IClientSyncObject, the cast turns the result into null.
            return MessagePackSerializer.Deserialize<T>(bytes) as IClientSyncObject;
        }
    }

    public static class ClientSyncObjectSerializer
    {
        /// <summary>
        /// The key is the exact runtime type, so a subclass of a registered type finds no entry.
        /// </summary>
        static readonly Dictionary<Type, IClientSyncObjectSerializer> _serializers = new Dictionary<Type, IClientSyncObjectSerializer>();

        public static void Register<T>() where T : class
        {
            // Dictionary.Add throws ArgumentException if T is already registered, so each type may
            // be registered only once.
            _serializers.Add(typeof(T), new ClientSyncObjectSerializer<T>());
        }

        public static byte[] Serialize(IClientSyncObject syncObject)
        {
            // GetType returns the concrete type, which must match a registered type exactly; a
            // derived class falls through to null.
            Type type = syncObject.GetType();
            if (_serializers.TryGetValue(type, out IClientSyncObjectSerializer serializer))
            {
                return serializer.Serialize(syncObject);
            }
            // A null return, rather than an exception, tells the caller the type was never
            // registered.
            return null;
        }

        public static IClientSyncObject Deserialize(Type type, byte[] bytes)
        {
            // The caller must pass the same type used when serializing, because the lookup cannot
            // read it from the bytes.
            if (_serializers.TryGetValue(type, out IClientSyncObjectSerializer serializer))
            {
                return serializer.Deserialize(bytes);
            }
            return null;
        }
    }

    public static class ClientSyncObjectSerializerRegister
    {
        /// <summary>
        /// Calling this a second time throws on the first duplicate, so it belongs in one-time
        /// initialization.
        /// </summary>
        public static void Register()
        {
            ClientSyncObjectSerializer.Register<MissionRecord>();
            ClientSyncObjectSerializer.Register<Mail>();
            ClientSyncObjectSerializer.Register<AchievementRecord>();
            ClientSyncObjectSerializer.Register<PVELevelRecord>();
            ClientSyncObjectSerializer.Register<PropsRecord>();
            ClientSyncObjectSerializer.Register<Buff>();
            ClientSyncObjectSerializer.Register<PropsCard>();
            ClientSyncObjectSerializer.Register<PropsCardSuit>();
            ClientSyncObjectSerializer.Register<MessageBoardLimit>();
            ClientSyncObjectSerializer.Register<Box>();
            ClientSyncObjectSerializer.Register<BoxLimit>();
            ClientSyncObjectSerializer.Register<BoxAwardLimit>();
            ClientSyncObjectSerializer.Register<Photo>();
            ClientSyncObjectSerializer.Register<StockGoods>();
            ClientSyncObjectSerializer.Register<PropsSkillStatus>();
            ClientSyncObjectSerializer.Register<FamilyMember>();
            ClientSyncObjectSerializer.Register<FamilyJoinRequest>();
            ClientSyncObjectSerializer.Register<FamilyLog>();
            ClientSyncObjectSerializer.Register<HeadFrame>();
            ClientSyncObjectSerializer.Register<Disguise>();
            ClientSyncObjectSerializer.Register<PersonalLineGridRace>();
            ClientSyncObjectSerializer.Register<FamilyJoinInvite>();
            ClientSyncObjectSerializer.Register<ChapterCover>();
            ClientSyncObjectSerializer.Register<ChapterElement>();
            ClientSyncObjectSerializer.Register<FriendPowerRecord>();
            ClientSyncObjectSerializer.Register<LikeLimit>();
            ClientSyncObjectSerializer.Register<GoodsLimit>();
            ClientSyncObjectSerializer.Register<Hint>();
        }
    }
}
