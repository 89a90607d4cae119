/*
 * Static helpers for the current time since the Unix epoch, for turning a day count into a
 * DateTime, for hex round trips of text through Encoding.Default, and for sorting an 11-digit
 * mobile number into a carrier by its prefix. UTF2Ansi and Ansi2UTF work as a pair through
 * Byte2String and String2Byte, which write and read two hex digits per byte.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Eldeto.Util
{
    public static class UtilCommon
    {
        /// <summary>
        /// SQL中使用
        /// </summary>
        public static long msNow
        {
            get
            {
                // Milliseconds since the Unix epoch in UTC. Adding 0.5 before the cast rounds to
                // the nearest millisecond instead of truncating.
                DateTime startTime = new DateTime(1970, 1, 1);
                TimeSpan totalspan = DateTime.Now.ToUniversalTime() - startTime;
                return (long)(totalspan.TotalMilliseconds + 0.5);
            }
        }

        /// <summary>
        /// SQL中使用(SQL用于判断消息更期、更新时间等等)
        /// 秒
        /// </summary>
        public static long NowSeconds
        {
            get
            {
                // Integer division truncates, so 1999 ms gives 1 second.
                return msNow / 1000;
            }
        }
        /// <summary>
        /// SQL中使用
        /// </summary>
        public static string msNowString
        {
            get
            {
                return msNow.ToString();
            }
        }
        //-----------------------------------------------------------
        /// <summary>
        /// C++,流程和2008/06/03是3个基准点,只是配合SqlServer中getdate()值设计,主要用在比如日期crtime,投票日期等
        /// </summary>
        public static DateTime ConvertLongToDateTimeForCPP(double time)
        {
            // The base is the parsed day shifted back eight hours and marked UTC. time counts days
            // from two days after that base, so 2 returns the base itself, 2.5 adds 12 hours, and
            // fractions of time are fractions of a day.
            DateTime dt = DateTime.SpecifyKind(DateTime.Parse("1900/1/1"), DateTimeKind.Utc).AddHours(-8);
            return dt.AddDays(time - 2);
        }

        /// <summary>
        /// UTF8编码格式转成本地编码格式，返回16进制字符串
        /// </summary>
        /// <param name="input">UTF8字符串</param>
        /// <returns></returns>
        public static string UTF2Ansi(string input)
        {
            byte[] array = Encoding.UTF8.GetBytes(input.ToCharArray());
            // Encodes the text as UTF-8, re-encodes it into Encoding.Default and returns lowercase
            // hex pairs; Ansi2UTF reverses this.
            return Byte2String(System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.Default, array));
        }


        public static string Ansi2UTF(string input)
        {
            byte[] array = String2Byte(input);
            return Encoding.Default.GetString(array);
        }

        public static byte[] String2Byte(string input)
        {
            // Expects an even number of hex digits: "ff0a" gives {255, 10}, while odd-length input
            // throws on the last Substring.
            byte[] soures = new byte[input.Length / 2];
            int sourceIndex = 0;
            for (int i = 0; i < input.Length; i += 2)
            {
                soures[sourceIndex] = Convert.ToByte(Convert.ToInt32(input.Substring(i, 2), 16));
                sourceIndex++;
            }
            return soures;
        }

        public static string Byte2String(byte[] input)
        {
            StringBuilder sb = new StringBuilder();
            // x2 writes two lowercase digits per byte, the form String2Byte parses.
            for (int i = 0; i < input.Length; i++) sb.AppendFormat("{0:x2}", input[i]);
            return sb.ToString();
        }

        /// <summary>
        /// 获取运营商
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public static EM_MobileOperator GetMobileOperator(string mobile)
        {
            // Only 11-character input is tested; anything else, including null, is Unknow.
            if (string.IsNullOrEmpty(mobile) || mobile.Length != 11)
            {
                return EM_MobileOperator.Unknow;
            }

            //移动
            string strMobile = @"^134[0-8]\d{7}$|^(?:13[5-9]|147|15[0-27-9]|178|1703|1705|1706|18[2-478])\d{7,8}$";
            //联通
            string strUnion = @"^(?:13[0-2]|145|15[56]|176|1704|1707|1708|1709|171|18[56])\d{7,8}$";
            //电信
            string strTelcon = @"^(?:133|153|1700|1701|1702|177|173|18[019])\d{7,8}$";

            // The patterns are tried in order and the first match wins. For example, 135 followed
            // by eight digits matches this first pattern and returns ChinaMobile. Each Regex is
            // built anew on every call.
            Regex regMobile = new Regex(strMobile);
            if (regMobile.IsMatch(mobile))
            {
                return EM_MobileOperator.ChinaMobile;
            }
            Regex regUnion = new Regex(strUnion);
            if (regUnion.IsMatch(mobile))
            {
                return EM_MobileOperator.ChinaUnion;
            }
            Regex regTelcon = new Regex(strTelcon);
            if (regTelcon.IsMatch(mobile))
            {
                return EM_MobileOperator.ChinaTelcon;
            }

            return EM_MobileOperator.Unknow;
        }
    }
}
