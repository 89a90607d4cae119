/*
 * Static helpers that copy a string's characters into a caller-supplied array, from the left or
 * right-aligned, or fill an array with one value; none checks the array's size.
 */
namespace Eldeto.Encrypt
{
    class CSYString
    {
        public static void toCharArray(char[] charArray, string str)
        {
            for (int i = 0; i < str.Length; i++)
                charArray[i] = str[i];
        }

        public static void toCharArray(char[] charArray, string str, int len)
        {
            for (int i = 0; i < len - 1; i++)
                charArray[i] = str[i];
        }

        /// <summary>
        /// With charLen 5, strlen 3 and "abc", slots 2 to 4 receive a, b, c; nothing is copied when
        /// charLen is below strlen.
        /// </summary>
        public static void toRCharArray(char[] charArray, string str, int charLen, int strlen)
        {
            for (int i = strlen - 1, j = charLen - 1; i >= 0 && charLen >= strlen && j >= 0; i--, j--)
                charArray[j] = str[i];
        }

        public static void initCharArray(char[] charArray, char ch, int len)
        {
            for (int i = 0; i < len - 1; i++)
                charArray[i] = ch;
        }

        public static void initCharArray(sbyte[] charArray, sbyte ch, int len)
        {
            for (int i = 0; i < len - 1; i++)
                charArray[i] = ch;
        }
    }
}
