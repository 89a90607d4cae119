/*
 * Lazily creates one instance per derived type on the first read of Instance and registers it with
 * Adapter's per-frame dispatcher. After that, _Update receives the elapsed seconds on each
 * Adapter.Update, and this class never unregisters the instance.
 */
namespace Eldeto
{
    public abstract class USingleton<T> where T : USingleton<T>, new()
    {
        /// <summary>
        /// 静态变量,懒初始化,首次访问时自动初始化
        /// </summary>
        protected static T sInstance;
        protected abstract void _OnCreate();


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
                            sInstance = new T();
                            sInstance._OnCreate();

                            // Runs after _OnCreate so setup is finished before the first tick; the
                            // registration is queued and applied at the next Adapter.Update.
                            Adapter.AddUpdate(sInstance.Update);
                        }
                    }
                }
                return sInstance;
            }
        }

        void Update(float elapsedSec)
        {
            _Update(elapsedSec);
        }
        protected abstract void _Update(float elapsedSec);
    }
}
