/*
 * Static entry points over the encryption helpers: general and password text go through CWebCrypt
 * with a fixed key per purpose, game-login passwords are lowercased and passed to CMD5.Encode, and
 * machine numbers are written by CMachineNum. Each wrapper creates a new helper object for its
 * call.
 */
namespace Eldeto.Encrypt
{
    public class CSecurity
    {
        public static bool MD5Encrypt(char[] src, ref string dest, bool b16=false)
        {
            return CMD5.Encode(src, ref dest, b16);
        }

        public static string WebEncrypt(string strCryptThis, string g_Key)
        {
            CWebCrypt crypt = new CWebCrypt();
            return crypt.EnCrypt(strCryptThis, g_Key);
        }

        public static string WebDecrypt(string strCryptThis, string g_Key)
        {
            CWebCrypt crypt = new CWebCrypt();
            return crypt.DeCrypt(strCryptThis, g_Key);
        }

        public static string GetEncodePassword(string password)
        {
            return WebEncrypt(password, "ENCODE_PASSWORD_KEY_PLACEHOLDER");
        }

        public static string GameLoginPwdEncode(string password)
        {
            // Lowercasing first gives the same result for any letter case of the same password.
            password = password.ToLower();
            string psw = "";
            // One slot longer than the password, so the final slot keeps the default '\0' after
            // the copy.
            char[] pszPsw = new char[password.Length+1];
            CSYString.toCharArray(pszPsw, password);
            MD5Encrypt(pszPsw, ref psw, false);
            return psw;
        }

        public static string EncryptClientPassword(string password)
        {
            return WebEncrypt(password, "CLIENT_PASSWORD_KEY_PLACEHOLDER");
        }

        public static string DecryptClientPassword(string password)
        {
            return WebDecrypt(password, "CLIENT_PASSWORD_KEY_PLACEHOLDER");
        }

        public static void GetMachineNum(sbyte[] sbyteMachineNum, string strMachineNumber)
        {
            CMachineNum machineNum = new CMachineNum();
            machineNum.GetMachineNum(sbyteMachineNum, strMachineNumber);
        }
    }
}
