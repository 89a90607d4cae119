/*
 * A list that runs a callback over its items while the callback is allowed to add or remove items.
 * Foreach applies the queued changes, copies the items into a work list and then repeats in
 * rounds. Each round calls the callback on every work item, then makes items added during the
 * round the next round's work and drops removed ones. It stops when a round adds nothing.
 */
using System;
using System.Collections.Generic;

namespace Eldeto
{
    public class CuttingList<T>
    {
        private List<T> add = new List<T>();
        private List<T> remove = new List<T>();

        private List<T> current = new List<T>();

        public void Add(T item)
        {
            add.Add(item);
        }

        public void Remove(T item)
        {
            remove.Add(item);
        }

        private List<T> excute = new List<T>();
        public void Foreach(Action<T> fun)
        {
            foreach(var item in add)
            {
                current.Add(item);
            }
            add.Clear();

            foreach(var item in remove)
            {
                current.Remove(item);
            }
            remove.Clear();


            excute.Clear();
            foreach (var item in current)
            {
                excute.Add(item);
            }

            while (excute.Count > 0)
            {
                foreach (var item in excute)
                {
                    fun(item);
                }
                excute.Clear();
                foreach(var item in add)
                {
                    excute.Add(item);
                    current.Add(item);
                }
                add.Clear();
                foreach (var item in remove)
                {
                    // This only cancels items added in the same round; items that were already
                    // called are not visited again.
                    excute.Remove(item);
                    current.Remove(item);
                }
                remove.Clear();
            }
        }

    }
}
