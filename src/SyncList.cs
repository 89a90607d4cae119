/*
 * A list with the same deferred add, remove and clear scheme as the set, plus a public Count and
 * an indexer for index-based loops. Sync applies a pending clear, then removals, then additions
 * not already present, so an item appears at most once after each Sync. Adapter calls Sync once
 * and then indexes, so items queued during that loop wait for the next Sync.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Eldeto
{
    public class SyncList<T> : ICollection<T>
    {
        private List<T> add = new List<T>();
        private List<T> current = new List<T>();
        private List<T> remove = new List<T>();

        public int Count { get { return current.Count; } }
        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            Sync();
            current.CopyTo(array, arrayIndex);
        }

        bool ICollection<T>.IsReadOnly
        {
            get
            {
                return false;
            }
        }
        public void Add(T item)
        {
            // Strips every queued removal equal to the item, not just the first as List.Remove
            // would, so Remove followed by Add keeps the item.
            RemoveAll(remove, item);

            add.Add(item);
        }
        private bool needClear = false;
        public bool Remove(T item)
        {
            RemoveAll(add, item);
            remove.Add(item);
            return true;
        }

        /// <summary>
        /// Static, so one scratch list is shared by all SyncList&lt;T&gt; instances with the same
        /// T.
        /// </summary>
        static List<T> temp = new List<T>();
        private void RemoveAll(List<T> list , T item)
        {
            temp.Clear();
            foreach(var v in list)
            {
                if (item.Equals(v))
                {
                    temp.Add(v);
                }
            }
            foreach(var v in temp)
            {
                list.Remove(v);
            }
        }

        public void Clear()
        {
            add.Clear();
            remove.Clear();
            needClear = true;
        }

        bool ICollection<T>.Contains(T item)
        {
            if (remove.Contains(item))
            {
                return false;
            }

            return add.Contains(item) || (!needClear && current.Contains(item));
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            Sync();
            return current.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            Sync();
            return current.GetEnumerator();
        }

        public void Sync()
        {
            if (needClear)
            {
                current.Clear();
                needClear = false;
            }
            foreach (var item in remove)
            {
                current.Remove(item);
            }
            remove.Clear();

            foreach (var item in add)
            {
                if (!current.Contains(item))
                {
                    current.Add(item);
                }
            }
            add.Clear();
        }

        /// <summary>
        /// Reads applied contents only, without calling Sync; the index must be below Count.
        /// </summary>
        public T this[int index]
        {
            get { return current[index]; }
        }
    }
}
