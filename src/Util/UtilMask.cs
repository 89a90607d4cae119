/*
 * Treats an int as 32 flag bits: Full has every bit set (-1), Add unions two masks, and Sub clears
 * b's bits from a.
 */
namespace Eldeto.Util
{
    public static class UtilMask
    {
        public static int Empty
        {
            get { return 0x00000000; }
        }

        public static int Full
        {
            get { return ~0x00000000; }
        }

        public static int Add(int mask_a, int mask_b)
        {
            return mask_a | mask_b;
        }

        public static int Sub(int mask_a, int mask_b)
        {
            return mask_a & ~mask_b;
        }

        /// <summary>
        /// True if any bit is shared, not only when all are: Test(6, 3) is true.
        /// </summary>
        public static bool Test(int mask_a, int mask_b)
        {
            return (mask_a & mask_b) != 0;
        }
    }
}
