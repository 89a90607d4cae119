/*
 * Fills the caller's sbyte buffer from a char array of the same length: CSYString fills the array
 * with '0' and writes strMachineNumber into it, bounded at index len - 1. Each char is then cast
 * to sbyte.
 */
namespace Eldeto.Encrypt
{
    class CMachineNum
    {
        public void GetMachineNum(sbyte[] sbyteMachineNum, string strMachineNumber)
        {
            int len = sbyteMachineNum.Length;
            char[] charArray = new char[len];
            CSYString.initCharArray(charArray, '0', len);
            CSYString.toRCharArray(charArray, strMachineNumber, len - 1, strMachineNumber.Length);
            for (int i = 0; i < len; i++)
                sbyteMachineNum[i] = (sbyte)charArray[i];
        }
    }
}
