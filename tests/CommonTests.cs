/*
 * Unit checks for the change-reporting collections and the logic timer manager. Each test wires
 * logging callbacks or tick handlers, drives the collection or timer through a fixed sequence, and
 * compares the recorded entries with the expected order. The tests share the ClientCollection, so
 * xUnit runs them one at a time together with the other client tests. That matters because the
 * timer manager is a process-wide singleton.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Common;
using Models;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Raises PropertyChanged on every set of Count, even when the value is unchanged, so each
    /// assignment below is one possible "changed" report.
    /// </summary>
    public class Item : INotifyPropertyChanged
    {
        private int _count;
        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get => _count;
            set
            {
                _count = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            }
        }
    }

    [Collection(ClientCollection.Name)]
    public class CommonTests
    {
        [Fact]
        public void SyncDictionaryReportsAddRemoveAndItemChanges()
        {
            var dictionary = new LongKeySyncDictionary<Item>();
            var log = new List<string>();
            dictionary.OnAdd = (d, key, value) => log.Add("add " + key);
            dictionary.OnRemove = (d, key, value) => log.Add("remove " + key);
            dictionary.OnItemChanged = (d, value) => log.Add("changed " + ((Item)value).Count);

            var first = new Item();
            ((ILongKeySyncDictionary)dictionary).Add(1L, first);
            first.Count = 5;
            // Replacing key 1 reports "remove 1" then "add 1" and no change. The next assignment
            // to first logs nothing, so the dictionary stops reporting an item once it has been
            // replaced.
            dictionary[1] = new Item();
            first.Count = 6;
            Assert.True(((ILongKeySyncDictionary)dictionary).Remove(1));
            // A second removal of the same key returns false and adds no log entry.
            Assert.False(dictionary.Remove(1));

            Assert.Equal(new[] { "add 1", "changed 5", "remove 1", "add 1", "remove 1" }, log);
        }

        [Fact]
        public void SyncListReportsAddRemoveAndItemChanges()
        {
            ISyncList list = new SyncList<Item>();
            var log = new List<string>();
            list.OnAdd = (l, value) => log.Add("add");
            list.OnRemove = (l, value) => log.Add("remove");
            list.OnItemChanged = (l, value) => log.Add("changed " + ((Item)value).Count);

            var item = new Item();
            list.Add(item);
            item.Count = 3;
            list.RemoveAt(0);
            // Logs nothing, because the removed item is no longer watched.
            item.Count = 4;

            Assert.Equal(new[] { "add", "changed 3", "remove" }, log);
            Assert.Equal(typeof(Item), list.GetValueType());
        }

        [Fact]
        public void LogicTimersFireInTheOrderTheyFallDue()
        {
            var manager = Singleton<LogicTimerManager>.Instance;
            var fired = new List<string>();
            var slow = manager.AddTimer("slow");
            slow.Interval = 80;
            slow.OnTick = t => fired.Add(t.Name);
            var fast = manager.AddTimer("fast");
            fast.Interval = 33;
            // Fast switches itself off from its own handler once the log holds at least three
            // names. That happens on its third tick, which is the fourth entry.
            fast.OnTick = t => { fired.Add(t.Name); t.Active = fired.Count < 3; };
            slow.Active = true;
            fast.Active = true;

            for (var i = 0; i < 4; i++)
            {
                LogicTime.AddInterval();
                manager.Update();
            }
            // The manager is a shared singleton, so slow is switched off to keep it from ticking
            // in later tests.
            slow.Active = false;

            Assert.Equal(new[] { "fast", "fast", "slow", "fast" }, fired);
        }
    }
}
