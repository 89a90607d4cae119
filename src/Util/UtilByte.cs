/*
 * Converts between text and byte arrays. It formats bytes as hex, decodes with the default
 * encoding, UTF-8 or a named code page, writes integers little-endian, copies arrays with bounds
 * checks, and converts to and from the code page in CODEPAGE_GBK. Most decoders pass their result
 * through RemoveCharsUnused, so text ends at the first NUL character. That cut is what the
 * encoders that append or pad zero bytes rely on when the bytes are read back. The static
 * constructor registers the code-page provider before any member of the class runs.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Eldeto.Util
{
    /// <summary>
    /// byte[] 扩展静态类
    /// </summary>
    public static class UtilByte
    {
        static UtilByte()
        {
            // GetEncoding(CODEPAGE_GBK) needs this provider on runtimes that ship without the
            // extra code pages; without it that lookup throws.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// 将字节 转成 16进制的字符串
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static string ToHex(this byte b)
        {
            // X2 gives two uppercase hex digits, so 10 becomes "0A".
            return b.ToString("X2");
        }

        /// <summary>
        /// 将字节数组 转成 16进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ToHex(this byte[] bytes)
        {
            // Pairs are joined with no separator: {0x1F, 0xA0} gives "1FA0", and an empty array
            // gives an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// 将字节数组 转成 16进制字符串 （通过格式转换）
        /// b.ToString("X2")
        /// b.ToString("x2")
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string ToHex(this byte[] bytes, string format)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                // format goes to byte.ToString as given, so "x2" yields lowercase pairs, while a
                // format with no width such as "X" gives pieces of varying length.
                sb.Append(b.ToString(format));
            }

            return sb.ToString();
        }

        public static string ToHex(this byte[] bytes, int offset, int count)
        {
            StringBuilder sb = new StringBuilder();
            // Covers indices offset through offset + count - 1, so offset 2 with count 3 formats
            // bytes 2, 3 and 4; a range past the end throws from the indexer.
            for (int i = offset; i < offset + count; ++i)
            {
                sb.Append(bytes[i].ToString("X2"));
            }

            return sb.ToString();
        }
        /// <summary>
        /// Encoding.Default
        /// 将字节数组 转成 ASCII 字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ToStr(this byte[] bytes)
        {
            // Encoding.Default depends on the runtime (the system ANSI page on .NET Framework,
            // UTF-8 on .NET Core), and no NUL trimming is done here.
            return Encoding.Default.GetString(bytes);
        }

        /// <summary>
        /// Encoding.Default
        /// 将字节数组 转成 ASCII 字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static string ToStr(this byte[] bytes, int index, int count)
        {
            return Encoding.Default.GetString(bytes, index, count);
        }

        /// <summary>
        /// Encoding.UTF8
        /// 将UTF8格式的字节数组 转成 字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string Utf8ToStr(this byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Encoding.UTF8
        /// 将UTF8格式的字节数组 转成 字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static string Utf8ToStr(this byte[] bytes, int index, int count)
        {
            return Encoding.UTF8.GetString(bytes, index, count);
        }
        //---------------------------------------------------------------------
        public static void WriteTo(this byte[] bytes, int offset, uint num)
        {
            // Little-endian, low byte first: 0x12345678 at offset 0 writes 78 56 34 12. All four
            // bytes from offset must lie inside the array or the indexer throws.
            bytes[offset] = (byte)(num & 0x000000ff);
            bytes[offset + 1] = (byte)((num & 0x0000ff00) >> 8);
            bytes[offset + 2] = (byte)((num & 0x00ff0000) >> 16);
            bytes[offset + 3] = (byte)((num & 0xff000000) >> 24);
        }

        public static void WriteTo(this byte[] bytes, int offset, int num)
        {
            // A negative value is written in two's complement, so -1 writes FF FF FF FF.
            bytes[offset] = (byte)(num & 0x000000ff);
            bytes[offset + 1] = (byte)((num & 0x0000ff00) >> 8);
            bytes[offset + 2] = (byte)((num & 0x00ff0000) >> 16);
            bytes[offset + 3] = (byte)((num & 0xff000000) >> 24);
        }

        public static void WriteTo(this byte[] bytes, int offset, byte num)
        {
            bytes[offset] = num;
        }
        public static void WriteTo(this byte[] bytes, int offset, short num)
        {
            // Two bytes, low byte first: 0x1234 writes 34 12.
            bytes[offset] = (byte)(num & 0x00ff);
            bytes[offset + 1] = (byte)((num & 0xff00) >> 8);
        }

        public static void WriteTo(this byte[] bytes, int offset, ushort num)
        {
            bytes[offset] = (byte)(num & 0x00ff);
            bytes[offset + 1] = (byte)((num & 0xff00) >> 8);
        }
        //-----------------------------------------------------------

        /// <summary>
        /// copys bytes from an array from - starting at the sourceIndex. 
        /// And pastes them in the specified array at the given destinationIndex. 
        /// The length specifies the number of bytes to be copied.
        /// </summary>
        /// <param name="sourceArray"></param>
        /// <param name="sourceIndex"></param>
        /// <param name="destinationArray"></param>
        /// <param name="destinationIndex"></param>
        /// <param name="length"></param>
        public static void ArrayCopy(Array sourceArray, int sourceIndex, Array destinationArray, int destinationIndex, int length)
        {
            // A range that overruns either array is logged and skipped, leaving the destination
            // unchanged with no exception; negative indices are not checked here and reach
            // Array.Copy.
            if (sourceIndex + length > sourceArray.Length)
            {
                UtilLog.LogError(string.Format("ArrayCopy: source array is too small! {0} + {1} > {2}",
                    sourceIndex, length, sourceArray.Length));
                return;
            }

            if (destinationIndex + length > destinationArray.Length)
            {
                UtilLog.LogError(string.Format("ArrayCopy: destination array is too small! {0} + {1} > {2}",
                    destinationIndex, length, destinationArray.Length));
                return;
            }

            Array.Copy(sourceArray, sourceIndex, destinationArray, destinationIndex, length);
        }

        public static void ArrayCopy(Array sourceArray, Array destinationArray, int length)
        {
            // Clamping to both lengths means the checked overload never rejects the call: length
            // 10 with arrays of 4 and 6 copies 4 elements from index 0.
            length = Math.Min(length, Math.Min(sourceArray.Length, destinationArray.Length));
            ArrayCopy(sourceArray, 0, destinationArray, 0, length);
        }

        public static void ArrayCopy(Array sourceArray, Array destinationArray)
        {
            // Copies the common prefix; in a longer destination the tail keeps its old values,
            // which Utf8StringToUtf8Bytes relies on for its trailing zero.
            int length = Math.Min(sourceArray.Length, destinationArray.Length);
            ArrayCopy(sourceArray, 0, destinationArray, 0, length);
        }
        //--------------------------------------------------------------------------
        /// <summary>
        /// 转变成 GBK编码格式，主要目的是为了弥补 有 emoji 精灵 的GBK作为沟通工具
        /// 由于emoji表情的出现，GBK编码 在 小米4 手机上的 输入法 输入特殊字符的错乱问题，导致剧情框 切分错乱
        /// 需要截取， text.Length要转成 gbk编码，截取掉，然后 转回 utf8 ,保证utf8是正确的，gbk可能有问题
        /// 调用 Utf8StringToGBKBytes
        /// BytesToString(byte[], int, int) 转成 正确的 utf8
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static byte[] Utf8StringToGBKBytes(string text, int lenMax = 0)
        {
            // The text is cut at its first NUL, then encoded as UTF-8 and converted to
            // CODEPAGE_GBK, which has the same effect as encoding it in that code page directly.
            text = RemoveCharsUnused(text);
            byte[] bts = Encoding.Convert(Encoding.GetEncoding("utf-8"), Encoding.GetEncoding(CODEPAGE_GBK), Encoding.UTF8.GetBytes(text));
            // lenMax 0 means exactly the converted size. Otherwise the result is lenMax bytes, cut
            // when longer and zero-padded when shorter: 5 converted bytes with lenMax 8 leave 3
            // trailing zeros, which RemoveCharsUnused strips on decoding.
            byte[] data = new byte[lenMax == 0 ? bts.Length : lenMax];
            int lenCopy = bts.Length < data.Length ? bts.Length : data.Length;
            Array.Copy(bts, data, lenCopy);
            return data;
        }
        public static byte[] Utf8StringToGBKBytes(string text, byte[] result)
        {
            text = RemoveCharsUnused(text);
            byte[] bts = Encoding.Convert(Encoding.GetEncoding("utf-8"), Encoding.GetEncoding(CODEPAGE_GBK), Encoding.UTF8.GetBytes(text));

            // Fills the caller's buffer and returns that same buffer; bytes past the converted
            // length keep whatever the buffer held.
            int lenCopy = bts.Length < result.Length ? bts.Length : result.Length;
            Array.Copy(bts, result, lenCopy);
            return result;
        }

        public static byte[] Utf8StringToGBKBytes(string text, int maxLength, out int reallen)
        {
            text = RemoveCharsUnused(text);
            byte[] bts = Encoding.Convert(Encoding.GetEncoding("utf-8"), Encoding.GetEncoding(CODEPAGE_GBK), Encoding.UTF8.GetBytes(text));

            // reallen gives the returned length: the full conversion when it fits, otherwise
            // maxLength after the tail is cut.
            if (bts.Length <= maxLength)
            {
                reallen = bts.Length;
                return bts;
            }

            byte[] r = new byte[maxLength];
            reallen = maxLength;
            Array.Copy(bts, r, r.Length);
            return r;
        }

        /// <summary>
        /// 转变成 UTF8编码格式
        /// 最后 加 空格 0
        /// BytesToString 进行正确的转换
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static byte[] Utf8StringToUtf8Bytes(string text)
        {
            // Null or empty text ends up as a single zero byte.
            byte[] bts = new byte[0];
            if (!string.IsNullOrEmpty(text))
            {
                bts = Encoding.UTF8.GetBytes(text);
            }
            // One extra byte holds the NUL terminator, so "AB" becomes 41 42 00.
            byte[] data = new byte[bts.Length + 1];
            ArrayCopy(bts, data);
            data[data.Length - 1] = 0;
            return data;
        }

        public static byte[] Utf8StringToUtf8Bytes_RemoveCharsUnused(string text)
        {
            // No terminator is appended, and null or empty text gives an empty array.
            byte[] bts = new byte[0];
            if (!string.IsNullOrEmpty(text))
            {
                bts = Encoding.UTF8.GetBytes(text);
            }
            return bts;
        }

        public static string Utf8BytesToUtf8String_Common(byte[] data)
        {
            // The whole array is decoded; a NUL anywhere in it drops that character and everything
            // after it.
            if (data.Length <= 0)
            {
                return "";
            }
            return RemoveCharsUnused(Encoding.UTF8.GetString(data));
        }

        public static string Utf8_BytesToString(byte[] data)
        {
            int l = data.Length;
            if (l <= 0)
            {
                return "";
            }

            byte[] bts = data;

            // A zero byte is appended only when the data does not already end in one; the copy
            // leaves the new last element at its default 0. So [41 42] becomes [41 42 00], decodes
            // to "AB\0" and is trimmed to "AB".
            if (data[l - 1] != 0)
            {
                bts = new byte[l + 1];
                ArrayCopy(data, bts);
            }

            return RemoveCharsUnused(Encoding.UTF8.GetString(bts));
        }
        public static string Utf8BytesToUtf8String(byte[] data)
        {
            if (data.Length == 0)
            {
                return "";
            }
            // Overwrites the last byte of the caller's array with 0 before decoding, so that byte
            // is always lost: [41 42 43] yields "AB" and the array now ends in 00.
            data[data.Length - 1] = 0;
            return RemoveCharsUnused(Encoding.UTF8.GetString(data));
        }
        public static string EncodedBytesToString(byte[] data, string codePageName = "utf-8")
        {
            if (data == null || data.Length == 0)
            {
                return "";
            }
            // Same in-place zeroing as Utf8BytesToUtf8String, but with any encoding GetEncoding
            // resolves by name; null or empty input returns "".
            data[data.Length - 1] = 0;
            return RemoveCharsUnused(Encoding.GetEncoding(codePageName).GetString(data));
        }
        public static string Utf8BytesToUtf8String(byte[] data, int index, int count)
        {
            // Only the given range is decoded and data is not written to; a NUL inside the range
            // still cuts the result.
            if (data.Length == 0)
            {
                return "";
            }

            //此处不需要设置 char.MinValue
            return RemoveCharsUnused(Encoding.UTF8.GetString(data, index, count));
        }

        //字符串出现char.MinValue ,清除后面的 char.MinValue 数据
        public static string RemoveCharsUnused(string text)
        {
            // Char.MinValue is '\0'; everything from the first one onward is removed, so "ab\0cd"
            // becomes "ab".
            int index = text.IndexOf(Char.MinValue);

            if (index < 0)
            {
                return text;
            }

            return text.Remove(index);
        }
        //-------------------------------------------------------------------------------------
        const int CODEPAGE_GBK = 54936;
        public static string GBKBytesToUtf8String(byte[] data)
        {
            if (data.Length == 0)
            {
                return "";
            }

            // Converts the bytes from CODEPAGE_GBK to UTF-8, decodes them, then trims at the first
            // NUL like the other decoders.
            return RemoveCharsUnused(Encoding.UTF8.GetString(Encoding.Convert(Encoding.GetEncoding(CODEPAGE_GBK), Encoding.GetEncoding("utf-8"), data)));
        }
    }
}
