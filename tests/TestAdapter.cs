using System;
using System.Collections.Generic;
using System.Text;
using Eldeto;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eldeto.Tests
{
    /// <summary>
    /// The host side for the tests: records every log line; LoadText gives back fileName + suffix.
    /// Init makes a fresh one the Adapter's host.
    /// </summary>
    class TestAdapter : Adapter.IAdapter
    {
        public List<string> Logs = new List<string>();
        public List<string> Warnings = new List<string>();
        public List<string> Errors = new List<string>();
        long mID = 0;

        public static TestAdapter Init()
        {
            var host = new TestAdapter();
            Adapter.Init(host);
            return host;
        }

        public byte[] LoadByte(string fileName, string suffix) { return Encoding.UTF8.GetBytes(LoadText(fileName, suffix)); }
        public string LoadText(string fileName, string suffix) { return fileName + suffix; }
        public void Log(string log) { Logs.Add(log); }
        public void LogWarning(string log) { Warnings.Add(log); }
        public void LogError(string log) { Errors.Add(log); }
        public void LogExp(string log, Exception exp) { Errors.Add(log + exp.Message); }
        public long GenID() { return ++mID; }
    }
}
