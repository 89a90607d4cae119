/*
 * Converts Unix-second timestamps to and from local DateTime values and formats amounts as text.
 * FormatMoney switches to NUM_YI or NUM_WAN units with their suffix once the size and minForPoint
 * allow, and the GetMoney helpers only fix its flags. GetFormatStringWithDot clips text to a width
 * budget.
 */
using System;
using System.Linq;
using System.Text;


namespace Eldeto.Util
{
    public class UtilFormat
    {
        const long NUM_WAN = 10000;
        const long NUM_100WAN = 1000000;
        const long NUM_YI = 100000000;


        public static DateTime GetDateTime(int time)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the seconds by 10,000,000 ticks per second: 60
            // becomes 600000000 ticks, one minute past the epoch, which is itself shifted into
            // local time. Seconds beyond about 922 billion overflow long.Parse.
            long unitTicks = long.Parse(time + "0000000");
            TimeSpan toNow = new TimeSpan(unitTicks);
            return dtStart.Add(toNow);
        }

        public static DateTime GetDateTime(long time)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            long unitTicks = long.Parse(time + "0000000");
            TimeSpan toNow = new TimeSpan(unitTicks);
            return dtStart.Add(toNow);
        }

        public static int GetStampTime(DateTime time)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Inverse of GetDateTime; the int cast cuts off fractional seconds.
            return (int)(time - dtStart).TotalSeconds;
        }

        /// <summary>
        /// 格式化金额
        /// </summary>
        /// <param name="value"></param>
        /// <param name="minForPoint">大于等于多少才格式化(-1:不格式化)</param>
        /// <param name="hasSign">有正负号</param>
        /// <param name="isRound">四舍五入</param>
        /// <param name="hasDecimal">只取整</param>
        /// <returns></returns>
        public static string FormatMoney(long value, long minForPoint = NUM_WAN, bool hasSign = false, bool isRound = true, bool hasDecimal = true)
        {
            if (minForPoint == -1)
            {
                return value.ToString(hasSign ? "+#;-#;0" : "#0");
            }

            bool hasPoint = Math.Abs(value) >= minForPoint && hasDecimal;
            var format = hasSign ?
                              (hasPoint ? "+#.00;-#.00;0" : "+#;-#;0")
                            : (hasPoint ? "#0.00" : "#0");
            var absValue = Math.Abs(value);
            if (absValue >= NUM_YI)
            {
                if (!isRound)
                {
                    // Truncating to a multiple of NUM_100WAN keeps exactly the two shown decimals:
                    // 129,999,999 becomes '1.29亿', where rounding would print '1.30亿'.
                    value = value / NUM_100WAN * NUM_100WAN;
                }

                return (value / (float)NUM_YI).ToString(format) + "亿";
            }
            if (absValue >= minForPoint)
            {
                if (!isRound)
                {
                    // Same idea with 100, one hundredth of NUM_WAN: 12,399 prints '1.23万' when
                    // truncated and '1.24万' when rounded. Amounts below minForPoint skip both
                    // branches and print as whole numbers.
                    value = value / 100 * 100;
                }

                return (value / (float)NUM_WAN).ToString(format) + "万";
            }

            return value.ToString(format);
        }

        public static string GetMoneyWan(long value, bool isRound = false, bool hasDecimal = true)
        {
            return FormatMoney(value, NUM_WAN, false, isRound, hasDecimal);
        }

        public static string GetMoneyWanWithSign(long value, long minForPoint = NUM_WAN, bool hasDecimal = true)
        {
            return FormatMoney(value, minForPoint, true, false, hasDecimal);
        }

        /// <summary>
        /// With the threshold at NUM_100WAN, 500,000 prints '+500000' while 2,500,000 prints
        /// '+250.00万'.
        /// </summary>
        public static string GetMoney100WanWithSign(long value)
        {
            return GetMoneyWanWithSign(value, NUM_100WAN);
        }

        //显示成"756,568"的格式
        public static string FormatMoneyToForeignFormat(long value)
        {
            //绝对值小于1000 直接显示
            if (value < 1000 && value > -1000)
                return value.ToString();
            char[] _Char = value.ToString().ToCharArray();
            StringBuilder _StringBuilder = new StringBuilder();
            for (int i = 0; i <= _Char.Length - 1; i++)
            {
                _StringBuilder.Append(_Char[i]);
                if ((_Char.Length - i - 1) % 3 == 0)
                    _StringBuilder.Append(',');
            }

            // A comma follows every char whose distance from the end is a multiple of three,
            // including the last char and possibly the sign: -123456 builds '-,123,456,', then
            // Trim drops the trailing comma and Replace the one after the minus, giving
            // '-123,456'.
            return _StringBuilder.ToString().Trim(',').Replace("-,", "-");
        }

        public static string GetFormatStringWithDot(string src, int startIndex, uint bytesLength)
        {
            if (string.IsNullOrEmpty(src) || startIndex > src.Length)
            {
                return "...";
            }

            char split = '\u00ff';
            if (src.Skip(startIndex).Sum(c => c > split ? 2 : 1) <= bytesLength)
            {
                return src.Substring(startIndex);
            }

            int len = 0;
            var build = new StringBuilder();
            for (int i = startIndex; i < src.Length; i++)
            {
                if (src[i] > split)
                {
                    len += 2;
                }
                else
                {
                    len++;
                }

                // Three units are kept for the dots: with a budget of 8, 'abcdefghij' stops when
                // the sixth char would bring the width to 6, over 5, and returns 'abcde...'.
                if (len > bytesLength - 3)
                {
                    return build.Append("...").ToString();
                }

                build.Append(src[i]);
            }


            return build.Append("...").ToString();
        }
    }
}
