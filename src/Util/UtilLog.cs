/*
 * Routes log text, timings and debug checks to Adapter.Instance, prefixing each message with
 * GetCallerInfo(0) and a space. GetCallerInfo returns an empty string, so messages start with a
 * space. The Format variants run string.Format first, so mismatched arguments throw before
 * anything is logged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Eldeto.Util
{
    public static class UtilLog
    {
        public static void Log(string message)
        {
            Adapter.Instance.Log(GetCallerInfo(0) + " " + message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogWarning(string message)
        {
            Adapter.Instance.LogWarning(GetCallerInfo(0) + " " + message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            LogWarning(string.Format(format, args));
        }

        public static void LogError(string message)
        {
            Adapter.Instance.LogError(GetCallerInfo(0) + " " + message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogExp(string message, Exception exp)
        {
            Adapter.Instance.LogExp(GetCallerInfo(0) + " " + message, exp);
        }

        public static void LogCost(Action fun, string message)
        {
            LogTimeCost(fun, message);
        }

        public static void LogEachCost(Action fun, int count, string message)
        {
            // The whole loop is timed once, so the reported seconds are the total for count calls,
            // not the time per call.
            LogTimeCost(() =>
            {
                for (int index = count; index > 0; index--)
                {
                    fun();
                }
            }, message);
        }

        public static void LogTimeCost(Action fun, string message)
        {
            DateTime startTime = DateTime.UtcNow;
            // If fun throws, the exception propagates and no time is logged.
            fun();
            DateTime endTime = DateTime.UtcNow;

            Adapter.Instance.Log(GetCallerInfo(0) + " " + message + "耗时" + (endTime - startTime).TotalSeconds + "秒");
        }

        /// <summary>
        /// Calls to these checks, argument expressions included, vanish wherever DEBUG isn't
        /// defined at the call site; each check logs an error only when its condition fails.
        /// </summary>
        [Conditional("DEBUG")]
        public static void IsTrue(bool condition, string message)
        {
            if (condition) return;
            Adapter.Instance.LogError(GetCallerInfo(0) + " " + message);
        }

        [Conditional("DEBUG")]
        public static void IsNull(object anObject, string message)
        {
            // Logs when the object is not null, adding the object's type name; a null object
            // passes.
            if (anObject == null) return;
            Adapter.Instance.LogError(GetCallerInfo(0) + " " + anObject.GetType().Name + ":" + message);
        }

        [Conditional("DEBUG")]
        public static void IsNotNull(object anObject, string message)
        {
            if (anObject != null) return;
            Adapter.Instance.LogError(GetCallerInfo(0) + " " + message);
        }

        [Conditional("DEBUG")]
        public static void Greater(int n1, int n2, string message)
        {
            if (n1 > n2) return;
            // Passes only when n1 is strictly greater, so equal values also log.
            Adapter.Instance.LogError(GetCallerInfo(0) + " " + n1 + "<=" + n2 + ":" + message);
        }

        internal static string GetCallerInfo(int index)
        {
            return string.Empty;
        }

        /// <summary>
        /// Start times by name. ResetClock overwrites an entry, and LogClock reads it without
        /// resetting, so repeated LogClock calls all measure from the same start.
        /// </summary>
        private static Dictionary<string, DateTime> mClocks = new Dictionary<string, DateTime>();

        public static void ResetClock(string name)
        {
            mClocks[name] = DateTime.UtcNow;
        }

        public static void LogClock(string name, string tag = null)
        {
            DateTime startTime;
            // An unknown name logs a warning instead of throwing; a null tag prints as nothing.
            if (!mClocks.TryGetValue(name, out startTime))
            {
                Adapter.Instance.LogWarning(GetCallerInfo(0) + " " + name + " 未调用ResetClock");
                return;
            }

            Adapter.Instance.Log(GetCallerInfo(0) + " " + name + " " + tag + "耗时" + (DateTime.UtcNow - startTime).TotalSeconds + "秒");
        }
    }
}
