/*
 * Stores one of a user's card suits, four string slots under an Index, as a record written to the
 * database, synced to clients and serialized with MessagePack keys 0 to 6. GetSlot and SetSlot map
 * an index from 0 to 3 onto the Slot0 to Slot3 properties. ForeachSlots and IndexOf scan those
 * four slots in order through GetSlot. Every slot starts as an empty string rather than null.
 */
using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;
using PropertyChanged;

namespace Models
{
    [MessagePackObject]
    public class PropsCardSuit : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        [SqlParameter, DbSyncMember, ClientSyncMember, Key(1)]
        public int UserId { get; set; }
        [JsonIgnore, IgnoreMember]
        public int DbHashCode => UserId;

        [SqlParameter, DbSyncMember, ClientSyncMember, Key(2)]
        public int Index { get; set; }
        [SqlParameter, DbSyncMember, ClientSyncMember, Key(3)]
        public string Slot0 { get; set; }
        [SqlParameter, DbSyncMember, ClientSyncMember, Key(4)]
        public string Slot1 { get; set; }
        [SqlParameter, DbSyncMember, ClientSyncMember, Key(5)]
        public string Slot2 { get; set; }
        [SqlParameter, DbSyncMember, ClientSyncMember, Key(6)]
        public string Slot3 { get; set; }

        public PropsCardSuit()
        {
            // Because slots start empty rather than null, an unfilled slot equals string.Empty, so
            // IndexOf(string.Empty) finds the first unfilled slot.
            Slot0 = string.Empty;
            Slot1 = string.Empty;
            Slot2 = string.Empty;
            Slot3 = string.Empty;
        }

        public string GetSlot(int index)
        {
            switch (index)
            {
                case 0:
                    return Slot0;
                case 1:
                    return Slot1;
                case 2:
                    return Slot2;
                case 3:
                    return Slot3;
            }

            // Any index outside 0 to 3, negative ones included, gives null instead of throwing.
            return null;
        }

        public void SetSlot(int index, string value)
        {
            switch (index)
            {
                case 0:
                    // The setter runs only when the value actually differs, and an index outside 0
                    // to 3 changes nothing.
                    if (Slot0 != value) Slot0 = value;
                    break;
                case 1:
                    if (Slot1 != value) Slot1 = value;
                    break;
                case 2:
                    if (Slot2 != value) Slot2 = value;
                    break;
                case 3:
                    if (Slot3 != value) Slot3 = value;
                    break;
            }
        }

        public bool ForeachSlots(Func<string, int, bool> callback)
        {
            const int count = 4;
            for (var i = 0; i < count; i++)
            {
                var slot = GetSlot(i);
                // A false from the callback stops the scan and returns false, and true comes back
                // only after all four slots pass; for example, a callback that rejects slot 2 is
                // called for slots 0, 1 and 2, and the result is false.
                if (!callback(slot, i))
                    return false;
            }

            return true;
        }

        public int IndexOf(string slot)
        {
            const int count = 4;
            for (var i = 0; i < count; i++)
            {
                // Strings compare by value and the first match wins, so if Slot1 and Slot3 hold
                // the same name the result is 1, and -1 means no slot matched.
                if (GetSlot(i) == slot)
                    return i;
            }

            return -1;
        }
    }
}
