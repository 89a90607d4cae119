/*
 * Holds the single host object that supplies file loading, logging and ID generation, and runs
 * every registered per-frame callback. Init stores the host. AddUpdate and RemoveUpdate queue
 * changes in a SyncList, and Update applies those changes before each pass. A callback may
 * therefore register or unregister callbacks during Update, and the change takes effect at the
 * next Update call.
 */
using System;
using System.Collections.Generic;

namespace Eldeto
{
    public static class Adapter
    {
        /// <summary>
        /// Null until Init is called; each later Init call replaces it.
        /// </summary>
        internal static IAdapter Instance { get; private set; }

        public static void Init(IAdapter adapter)
        {
            Instance = adapter;
        }

        private static SyncList<Action<float>> mUpdate = new SyncList<Action<float>>();
        public static void Update(float secs)
        {
            mUpdate.Sync();
            for(int i = 0; i < mUpdate.Count; ++i)
            {
                mUpdate[i](secs);
            }
        }

        public static void AddUpdate(Action<float> update)
        {
            mUpdate.Add(update);
        }
        public static void RemoveUpdate(Action<float> update)
        {
            mUpdate.Remove(update);
        }

        public interface IAdapter
        {
            byte[] LoadByte(string fileName,string suffix);
            string LoadText(string fileName,string suffix);
            void Log(string log);
            void LogWarning(string log);
            void LogError(string log);
            void LogExp(string log, Exception exp);
            long GenID();
        }
    }
}
