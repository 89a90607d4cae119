/*
 * Reversible text cipher: EnCrypt adds each character to the key character at the same position,
 * repeating the key, and writes the sum as two symbols from a 16-entry table, low digit first.
 * DeCrypt reads symbol pairs, rebuilds the sum and subtracts the same key character.
 */
using System;

namespace Eldeto.Encrypt
{
    class CWebCrypt
    {
        public String EnCrypt(String strCryptThis, String g_Key)
        {
            String resultSt = "";
            String enCrChar, crChar;
            int pos;
            for (pos = 0; pos < strCryptThis.Length; pos++)
            {
                enCrChar = strCryptThis[pos].ToString();
                crChar = g_Key[pos % g_Key.Length].ToString();
                resultSt += EnCharCrypt(enCrChar, crChar);
            }
            return resultSt;
        }

        public String DeCrypt(String strCryptThis, String g_Key)
        {
            String resultSt = "";
            String sTemp;
            String crChar;
            int pos;
            // Each symbol pair yields one character and uses the key character at the pair's
            // index, mirroring EnCrypt.
            for (pos = 0; pos < strCryptThis.Length / 2; pos++)
            {
                sTemp = strCryptThis[pos * 2].ToString();
                sTemp += strCryptThis[pos * 2 + 1].ToString();
                crChar = g_Key[pos % g_Key.Length].ToString();

                resultSt += DeCharCrypt(sTemp, crChar);
            }
            return resultSt;
        }

        private char XtoStr(int nPosition)
        {
            return strCustomChrList[nPosition];
        }

        private int StrtoX(char str)
        {
            return strCustomChrList.IndexOf(str);
        }

        private String EnCharCrypt(String EnCrChar, String KeyChar)
        {
            int nLoBit, nHiBit;
            char cAny = EnCrChar[0];
            char cKey = KeyChar[0];
            // 'a' (97) plus key 'K' (75) gives 172, so low digit 12 and high digit 10 select the
            // output symbols.
            int nSum = cAny + cKey;
            nLoBit = nSum % 16;
            nHiBit = (nSum - nLoBit) / 16;

            return XtoStr(nLoBit).ToString() + XtoStr(nHiBit).ToString();
        }

        private String DeCharCrypt(String DeCrChar, String KeyChar)
        {
            int nDes;
            int nOldHiPos, nOldLoPos;
            char cKey;

            nOldLoPos = StrtoX(DeCrChar[0]);
            nOldHiPos = StrtoX(DeCrChar[1]);
            cKey = KeyChar[0];

            nDes = nOldHiPos * 16 + nOldLoPos - cKey;
            return ((char)(nDes)).ToString();
        }


        /// <summary>
        /// Digit values 0 to 15 index this table in XtoStr and StrtoX, so encoding and decoding
        /// must share it.
        /// </summary>
        private String strCustomChrList = "807Z6Y5W4V3U291T";
    }
}
