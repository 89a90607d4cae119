/*
 * Checks the core runtime: the Adapter host for loading and logging, the update callback list, the
 * Singleton and USingleton lifecycles, and the collections whose changes wait for a sync. Adapter
 * state is static and outlives a single test, and the assembly runs the tests one at a time.
 */
using System;
using System.Collections.Generic;
using Eldeto.Util;
using Xunit;

namespace Eldeto.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Walks with foreach, which syncs first; LINQ's ToArray would read the unsynced Count.
        /// </summary>
        static List<T> Walk<T>(IEnumerable<T> items)
        {
            var result = new List<T>();
            foreach (var item in items)
            {
                result.Add(item);
            }
            return result;
        }

        [Fact]
        public void InitHandsTheHostToLoadingAndLogging()
        {
            // TestAdapter echoes fileName + suffix, so LoadText gives "cfg.txt" and LoadByte gives
            // the UTF-8 of "a.b".
            var host = TestAdapter.Init();
            Assert.Equal("cfg.txt", UtilFile.LoadText("cfg", ".txt"));
            Assert.Equal(new byte[] { 97, 46, 98 }, UtilFile.LoadByte("a", ".b"));
            UtilLog.Log("hello");
            // UtilLog puts a space before the message, so only the end of the line is matched.
            Assert.Contains(host.Logs, l => l.EndsWith("hello"));
        }

        [Fact]
        public void UpdateAppliesQueuedChangesThenCallsEachCallback()
        {
            var calls = new List<float>();
            Action<float> late = s => calls.Add(-s);
            // first adds late from inside an Update, and that change waits for the next Update. So
            // Update(1f) records only 1, and Update(2f) records 2 and then -2.
            Action<float> first = s => { calls.Add(s); Adapter.AddUpdate(late); };
            Adapter.AddUpdate(first);
            Assert.Empty(calls);

            Adapter.Update(1f);
            Assert.Equal(new[] { 1f }, calls);
            Adapter.Update(2f);
            Assert.Equal(new[] { 1f, 2f, -2f }, calls);

            Adapter.RemoveUpdate(first);
            Adapter.RemoveUpdate(late);
            // With both callbacks removed, Update(3f) calls neither and the count stays at 3.
            Adapter.Update(3f);
            Assert.Equal(3, calls.Count);
        }

        class Counted : Singleton<Counted>
        {
            /// <summary>
            /// The counters are static. The two Instance reads before Dispose create one object,
            /// and the read after it creates a second.
            /// </summary>
            public static int Created, Disposed;
            protected override void OnCreate() { Created++; }
            protected override void OnDispose() { Disposed++; }
        }

        [Fact]
        public void SingletonIsBuiltOnceUntilDisposed()
        {
            var one = Counted.Instance;
            Assert.Same(one, Counted.Instance);
            Assert.Equal(1, Counted.Created);

            one.Dispose();
            Assert.Equal(1, Counted.Disposed);
            Assert.NotSame(one, Counted.Instance);
            Assert.Equal(2, Counted.Created);
        }

        class Ticker : USingleton<Ticker>
        {
            public int Created;
            public List<float> Ticks = new List<float>();
            protected override void _OnCreate() { Created++; }
            protected override void _Update(float elapsedSec) { Ticks.Add(elapsedSec); }
        }

        [Fact]
        public void USingletonIsTickedByEachUpdate()
        {
            var ticker = Ticker.Instance;
            Assert.Same(ticker, Ticker.Instance);
            Assert.Equal(1, ticker.Created);

            Adapter.Update(0.5f);
            Adapter.Update(0.25f);
            Assert.Equal(new[] { 0.5f, 0.25f }, ticker.Ticks);
        }

        [Fact]
        public void SyncListQueuesChangesUntilSync()
        {
            var list = new SyncList<int>();
            list.Add(1);
            list.Add(2);
            list.Add(1);
            // Adds are queued: Count stays 0 until Sync, yet Contains already sees the pending 2.
            Assert.Equal(0, list.Count);
            Assert.True(((ICollection<int>)list).Contains(2));

            // The repeated 1 is added only once, so Sync gives two items in first-added order.
            list.Sync();
            Assert.Equal(2, list.Count);
            Assert.Equal(2, list[1]);

            list.Remove(1);
            list.Remove(2);
            list.Add(2);
            Assert.False(((ICollection<int>)list).Contains(1));
            // Queued changes apply in order, so removing 2 and then adding it back leaves [2]. The
            // foreach inside Walk does the sync.
            Assert.Equal(new[] { 2 }, Walk(list));

            // Clear is queued ahead of Add(5), so it does not wipe the new item.
            list.Clear();
            list.Add(5);
            list.Sync();
            Assert.Equal(new[] { 5 }, Walk(list));
        }

        [Fact]
        public void SyncHashSetQueuesChangesUntilSync()
        {
            ICollection<string> set = new SyncHashSet<string>();
            set.Add("a");
            set.Add("b");
            Assert.True(set.Contains("a"));
            Assert.Equal(0, set.Count);

            set.Remove("a");
            // Remove hides "a" from Contains at once; Walk then syncs, after which Count is 1.
            Assert.False(set.Contains("a"));
            Assert.Equal(new[] { "b" }, Walk(set));
            Assert.Equal(1, set.Count);

            set.Clear();
            set.Add("c");
            Assert.Equal(new[] { "c" }, Walk(set));
        }

        [Fact]
        public void CuttingListVisitsItemsAddedDuringForeachInALaterRound()
        {
            var list = new CuttingList<int>();
            list.Add(1);
            list.Add(2);
            list.Add(3);
            var seen = new List<int>();
            // Items added during Foreach are visited after the current items. 3 is still visited
            // in this round although it was removed while visiting 1, and 20, added and removed in
            // one step, is never seen.
            list.Foreach(i =>
            {
                seen.Add(i);
                if (i == 1) { list.Add(10); list.Remove(3); }
                if (i == 2) { list.Add(20); list.Remove(20); }
            });
            Assert.Equal(new[] { 1, 2, 3, 10 }, seen);

            seen.Clear();
            // In the next round the removal of 3 has taken effect and 10 is kept.
            list.Foreach(seen.Add);
            Assert.Equal(new[] { 1, 2, 10 }, seen);
        }
    }
}
