/*
 * Covers the small Util helpers: dictionary and list extensions, int and bit-mask helpers, loop
 * and list-merging lambdas, Hashtable building, time and hex conversions, phone number
 * classification, number and text formatting, and the messages, checks and timers of UtilLog.
 * Tests that check logging first install a fresh TestAdapter, so they read only their own lines.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using Eldeto.Util;
using Xunit;

namespace Eldeto.Tests
{
    public class UtilTests
    {
        [Fact]
        public void DictionaryExtensionsVisitEveryEntry()
        {
            var dict = new Dictionary<string, int> { { "a", 1 }, { "b", 2 } };
            var pairs = new List<string>();
            dict.ForEach(kp => pairs.Add(kp.Key + kp.Value));
            var keys = new List<string>();
            dict.ForEachKey(keys.Add);
            var values = new List<int>();
            dict.ForEachValue(values.Add);
            Assert.Equal(new[] { "a1", "b2" }, pairs);
            Assert.Equal(new[] { "a", "b" }, keys);
            Assert.Equal(new[] { 1, 2 }, values);
            // MapValue returns one mapped result per value.
            Assert.Equal(new[] { 10, 20 }, dict.MapValue(v => v * 10));
        }

        [Fact]
        public void ListMapMapsEachItem()
        {
            Assert.Equal(new[] { "1", "2" }, new List<int> { 1, 2 }.Map(i => i.ToString()));
        }

        [Fact]
        public void IntExtensions()
        {
            Assert.True(3.IsOdd());
            // Negative odd numbers count as odd, and Abs returns a float.
            Assert.True((-3).IsOdd());
            Assert.False(4.IsOdd());
            Assert.Equal(5f, (-5).Abs());
            Assert.Equal(5f, 5.Abs());
        }

        [Fact]
        public void MaskAddsSubtractsAndTests()
        {
            // 0x5 sets bits 0x1 and 0x4, and Sub clears 0x4 again. Empty has none of the bits of
            // Full, which is -1, every bit set.
            int mask = UtilMask.Add(UtilMask.Empty, 0x5);
            Assert.True(UtilMask.Test(mask, 0x4));
            Assert.False(UtilMask.Test(UtilMask.Sub(mask, 0x4), 0x4));
            Assert.False(UtilMask.Test(UtilMask.Empty, UtilMask.Full));
            Assert.Equal(-1, UtilMask.Full);
        }

        [Fact]
        public void LambdaLoopsAndListSync()
        {
            var cells = new List<string>();
            UtilLambda.Foreach(2, i => cells.Add(i.ToString()));
            // The first index is the outer loop, giving 00, 01, 10, 11.
            UtilLambda.Foreach(2, 2, (x, y) => cells.Add(x + "" + y));
            int runs = 0;
            UtilLambda.LoopRun(() => runs++, 3);
            Assert.Equal(new[] { "0", "1", "00", "01", "10", "11" }, cells);
            Assert.Equal(3, runs);

            Func<string, string, bool> eq = (a, b) => a == b.ToLower();
            var list = new List<string> { "a", "b" };
            // Add appends the converted form of each incoming item that has no match. "B" matches
            // "b", so only "c" is added.
            UtilLambda.Add(ref list, new List<string> { "B", "C" }, eq, b => b.ToLower());
            Assert.Equal(new[] { "a", "b", "c" }, list);
            // Remove keeps only the items that match some incoming item, so "a" goes while "b" and
            // "c" stay.
            UtilLambda.Remove(ref list, new List<string> { "B", "C" }, eq);
            Assert.Equal(new[] { "b", "c" }, list);
            // SyncList does both: "b" has no match and is dropped, and "d" is added.
            UtilLambda.SyncList(ref list, new List<string> { "C", "D" }, eq, b => b.ToLower());
            Assert.Equal(new[] { "c", "d" }, list);
        }

        [Fact]
        public void HashtableHashPairsArgumentsAndRefusesAnOddCount()
        {
            var host = TestAdapter.Init();
            // The arguments alternate key and value; an odd count gives null and logs one error.
            var table = UtilHashtable.Hash("a", 1, "b", 2);
            Assert.Equal(2, table.Count);
            Assert.Equal(2, table["b"]);

            Assert.Null(UtilHashtable.Hash("a", 1, "b"));
            Assert.Single(host.Errors);
        }

        [Fact]
        public void CommonTime()
        {
            long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            long now = UtilCommon.msNow;
            Assert.InRange(now, before, before + 1000);
            Assert.InRange(UtilCommon.NowSeconds, before / 1000, before / 1000 + 1);
            Assert.InRange(long.Parse(UtilCommon.msNowString), now, now + 1000);
            // The expected values are day 2 and day 2.5 of the DateTime.FromOADate day count, each
            // moved back eight hours; the half day adds 12 hours.
            Assert.Equal(new DateTime(1899, 12, 31, 16, 0, 0), UtilCommon.ConvertLongToDateTimeForCPP(2));
            Assert.Equal(new DateTime(1900, 1, 1, 4, 0, 0), UtilCommon.ConvertLongToDateTimeForCPP(2.5));
        }

        [Fact]
        public void CommonHexText()
        {
            // UTF2Ansi gives lower-case hex of the bytes of the text, and Ansi2UTF reverses it.
            // String2Byte accepts either case, while Byte2String writes lower case.
            Assert.Equal("61e4b8ad", UtilCommon.UTF2Ansi("a中"));
            Assert.Equal("a中", UtilCommon.Ansi2UTF("61e4b8ad"));
            Assert.Equal(new byte[] { 0x0a, 0xff }, UtilCommon.String2Byte("0aFF"));
            Assert.Equal("0aff", UtilCommon.Byte2String(new byte[] { 0x0a, 0xff }));
        }

        [Fact]
        public void GetMobileOperatorByPrefix()
        {
            // The leading digits choose the operator. An unknown prefix, an empty string or a
            // ten-digit number gives Unknow.
            Assert.Equal(EM_MobileOperator.ChinaMobile, UtilCommon.GetMobileOperator("13912345678"));
            Assert.Equal(EM_MobileOperator.ChinaUnion, UtilCommon.GetMobileOperator("13012345678"));
            Assert.Equal(EM_MobileOperator.ChinaTelcon, UtilCommon.GetMobileOperator("18912345678"));
            Assert.Equal(EM_MobileOperator.Unknow, UtilCommon.GetMobileOperator("11012345678"));
            Assert.Equal(EM_MobileOperator.Unknow, UtilCommon.GetMobileOperator(""));
            Assert.Equal(EM_MobileOperator.Unknow, UtilCommon.GetMobileOperator("1391234567"));
        }

        [Fact]
        public void FormatTime()
        {
            // GetDateTime reads seconds since the Unix epoch as local time, and the long overload
            // takes counts past int.MaxValue. GetStampTime turns the time back into seconds.
            DateTime epoch = TimeZoneInfo.ConvertTimeFromUtc(new DateTime(1970, 1, 1), TimeZoneInfo.Local);
            Assert.Equal(epoch.AddSeconds(90), UtilFormat.GetDateTime(90));
            Assert.Equal(epoch.AddSeconds(5000000000), UtilFormat.GetDateTime(5000000000L));
            Assert.Equal(90, UtilFormat.GetStampTime(epoch.AddSeconds(90)));
        }

        [Fact]
        public void FormatMoney()
        {
            // Below 10000 the number stays plain. 12399 is 1.2399万 rounded to 1.24, 250000000 is
            // 2.50亿, and the sign is kept. With -1 as the second argument, the plain number comes
            // back.
            Assert.Equal("999", UtilFormat.FormatMoney(999));
            Assert.Equal("1.24万", UtilFormat.FormatMoney(12399));
            Assert.Equal("2.50亿", UtilFormat.FormatMoney(250000000));
            Assert.Equal("-1.24万", UtilFormat.FormatMoney(-12399));
            Assert.Equal("12399", UtilFormat.FormatMoney(12399, -1));
            // GetMoneyWan cuts rather than rounds, giving 1.23万, and with false, false it drops
            // the decimals. The WithSign forms add '+', and the 100Wan form keeps 500000 plain but
            // writes 1500000 as 150.00万.
            Assert.Equal("1.23万", UtilFormat.GetMoneyWan(12399));
            Assert.Equal("1万", UtilFormat.GetMoneyWan(12399, false, false));
            Assert.Equal("+1.23万", UtilFormat.GetMoneyWanWithSign(12399));
            Assert.Equal("+500000", UtilFormat.GetMoney100WanWithSign(500000));
            Assert.Equal("+150.00万", UtilFormat.GetMoney100WanWithSign(1500000));
            Assert.Equal("999", UtilFormat.FormatMoneyToForeignFormat(999));
            // The foreign format groups digits in threes with commas.
            Assert.Equal("1,234,567", UtilFormat.FormatMoneyToForeignFormat(1234567));
        }

        [Fact]
        public void FormatStringWithDotCutsByWidth()
        {
            // The expected cuts fit a width of one per ASCII letter and two per CJK character,
            // with the three dots counted. "中文字" needs 6 > 5, so it becomes 中 (2) plus ... (3);
            // null gives just the dots, and the start index skips leading characters.
            Assert.Equal("...", UtilFormat.GetFormatStringWithDot(null, 0, 8));
            Assert.Equal("abcdef", UtilFormat.GetFormatStringWithDot("abcdef", 0, 8));
            Assert.Equal("cdef", UtilFormat.GetFormatStringWithDot("abcdef", 2, 8));
            Assert.Equal("中...", UtilFormat.GetFormatStringWithDot("中文字", 0, 5));
            Assert.Equal("abc...", UtilFormat.GetFormatStringWithDot("abcdefghij", 0, 6));
            Assert.Equal("中...", UtilFormat.GetFormatStringWithDot("中文字符串测试", 0, 6));
            Assert.Equal("cd...", UtilFormat.GetFormatStringWithDot("abcdefghij", 2, 5));
        }

        [Fact]
        public void LogMessagesReachTheHost()
        {
            // UtilLog puts a space before each message and, for LogExp, sends the text followed by
            // the exception's message to the error list.
            var host = TestAdapter.Init();
            UtilLog.Log("l1");
            UtilLog.LogFormat("l{0}", 2);
            UtilLog.LogWarning("w1");
            UtilLog.LogWarningFormat("w{0}", 2);
            UtilLog.LogError("e1");
            UtilLog.LogErrorFormat("e{0}", 2);
            UtilLog.LogExp("x", new Exception("boom"));
            UtilLog.LogTimeCost(() => { }, "job");
            Assert.Equal(3, host.Logs.Count);
            Assert.Equal(new[] { " l1", " l2" }, host.Logs.GetRange(0, 2));
            // LogTimeCost logs the label, 耗时, the seconds and 秒.
            Assert.Matches(@"^ job耗时[\d.E-]+秒$", host.Logs[2]);
            Assert.Equal(new[] { " w1", " w2" }, host.Warnings);
            Assert.Equal(new[] { " e1", " e2", " xboom" }, host.Errors);

            host.Errors.Clear();
            // The checks log an error only when they fail. IsNull names the type of the value, and
            // Greater writes the pair as 1<=2.
            UtilLog.IsTrue(true, "t");
            UtilLog.IsNull(null, "n");
            UtilLog.IsNotNull(host, "nn");
            UtilLog.Greater(2, 1, "g");
            Assert.Empty(host.Errors);
            UtilLog.IsTrue(false, "t");
            UtilLog.IsNull("s", "n");
            UtilLog.IsNotNull(null, "nn");
            UtilLog.Greater(1, 2, "g");
            Assert.Equal(new[] { " t", " String:n", " nn", " 1<=2:g" }, host.Errors);
        }

        [Fact]
        public void ClocksAndCostsLogTheTimeTaken()
        {
            var host = TestAdapter.Init();
            // ResetClock starts a named clock, and LogClock logs the seconds since then, at least
            // 0.05 after the 50 ms sleep. An unknown name gives a warning instead.
            UtilLog.ResetClock("load");
            Thread.Sleep(50);
            UtilLog.LogClock("load", "step");
            UtilLog.LogClock("never", "step");
            int runs = 0;
            UtilLog.LogCost(() => runs++, "once");
            // LogEachCost runs the action three times but logs one line, so runs ends at 1 + 3 =
            // 4, with three log lines in all.
            UtilLog.LogEachCost(() => runs++, 3, "thrice");

            Assert.Equal(4, runs);
            Assert.Equal(3, host.Logs.Count);
            var clock = Regex.Match(host.Logs[0], @"^ load step耗时([\d.E-]+)秒$");
            Assert.InRange(double.Parse(clock.Groups[1].Value), 0.05, 5);
            Assert.Matches(@"^ once耗时[\d.E-]+秒$", host.Logs[1]);
            Assert.Matches(@"^ thrice耗时[\d.E-]+秒$", host.Logs[2]);
            Assert.Single(host.Warnings);
            Assert.Contains("never", host.Warnings[0]);
        }
    }
}
