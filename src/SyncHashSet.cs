/*
 * A set whose additions, removals and clears are queued and applied to the visible contents only
 * when Sync runs; enumeration and CopyTo call Sync first. Code can therefore change the set while
 * walking a synced pass without touching the contents being walked. Apart from Sync, all members
 * are explicit interface implementations, so callers reach them through ICollection<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Eldeto
{
    public class SyncHashSet<T> : ICollection<T>
    {
        private HashSet<T> add = new HashSet<T>();
        private HashSet<T> current = new HashSet<T>();
        private HashSet<T> remove = new HashSet<T>();

        /// <summary>
        /// Counts applied contents only: it leaves out pending additions and still includes pending
        /// removals.
        /// </summary>
        int ICollection<T>.Count { get { return current.Count; } }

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

        /// <summary>
        /// Cancels any pending removal of the item, and Remove cancels a pending addition, so the
        /// latest call for an item decides its state at the next Sync.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            remove.Remove(item);
            add.Add(item);
        }
        private bool needClear = false;
        bool ICollection<T>.Remove(T item)
        {
            add.Remove(item);
            remove.Add(item);
            return true;
        }
        void ICollection<T>.Clear()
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
            // The clear is applied first, so items added after Clear but before Sync survive it.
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

    }
}
