/*
 * MessagePack snapshot for restoring a fight: state id, remaining time, grid layouts by key, and
 * per-participant contexts of one context type.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using Models.Interface;

namespace Models
{
    public abstract class BaseRestoreFightSyncData<TFightContext> : IFightSyncData where TFightContext : IFightContext
    {
        [MessagePack.Key(0)]
        public int StateId { get; set; }

        [MessagePack.Key(1)]
        public long RemainingTime { get; set; }

        /// <summary>
        /// Excluded from serialization; each read builds a new list by casting Contexts, so adding
        /// to or removing from it leaves Contexts unchanged.
        /// </summary>
        [IgnoreMember]
        public List<IFightContext> FightContexts => Contexts.Cast<IFightContext>().ToList();

        [MessagePack.Key(2)]
        public string LineGridName { get; set; }

        [MessagePack.Key(3)]
        public SortedList<int, LineGrid> LineGrids { get; set; }

        [MessagePack.Key(4)]
        public List<TFightContext> Contexts { get; set; }

        [MessagePack.Key(5)]
        public long SeriousBattleStateDuration { get; set; }
    }
}
