/*
 * Lazily creates one instance per derived type on the first read of Instance, using a
 * double-checked lock, then runs its OnCreate hook. Dispose, called on any object of the type,
 * runs OnDispose on the shared instance and clears it, so the next read of Instance builds a fresh
 * one.
 */
using System;
namespace Eldeto
{
    /// <summary>
    /// The self-referencing constraint gives each derived type its own closed generic type, so
    /// sInstance and locker are kept separately per type.
    /// </summary>
    public abstract class Singleton<T> : IDisposable where T : Singleton<T>, new()
    {
        /// <summary>
        /// 静态变量,懒初始化,首次访问时自动初始化
        /// </summary>
        protected static T sInstance;


        private static readonly object locker = new object();

        /// <summary>
        /// 单例获取方法
        /// </summary>
        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    lock (locker)
                    {
                        if (sInstance == null)
                        {
                            try
                            {
                                sInstance = new T();
                                sInstance.OnCreate();
                            }
                            catch (Exception)
                            {
                                sInstance = null;
                                throw;
                            }
                        }

                    }
                }
                return sInstance;
            }
        }

        protected virtual void OnCreate()
        {

        }

        /// <summary>
        /// Acts on the shared instance, not on the object it is called on; a second call after
        /// clearing does nothing.
        /// </summary>
        public void Dispose()
        {
            if (sInstance != null)
            {
                sInstance.OnDispose();
                sInstance = null;
            }
        }

        protected virtual void OnDispose()
        {

        }
    }
}
