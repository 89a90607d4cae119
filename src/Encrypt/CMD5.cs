/*
 * MD5-hashes the UTF-8 of the characters before the first '\0' (all of them if there is none) and
 * writes lower-case hex to dest. With b16 set, only digits 8 to 23 are kept.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Eldeto.Encrypt
{
    class CMD5
    {
        public static bool Encode(char[] src, ref string dest, bool b16)
        {
            int len = Array.IndexOf(src, '\0');
            byte[] bytes = Encoding.UTF8.GetBytes(src, 0, len < 0 ? src.Length : len);
            using (MD5 md5 = MD5.Create())
            {
                string hex = BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", "").ToLower();
                dest = b16 ? hex.Substring(8, 16) : hex;
            }
            return true;
        }
    }
}
