/*
 * Small extensions on int: an odd-number test and an absolute value returned as float.
 */
namespace Eldeto.Util
{
    public static class ExtensionInt
    {
        /// <summary>
        /// 判断是否是奇数
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsOdd(this int number)
        {
            // The remainder keeps the sign, so -3 % 2 is -1, still nonzero, and counts as odd.
            return (number % 2) != 0;
        }

        public static float Abs(this int value)
        {
            return value < 0 ? -value : value;
        }
    }
}
