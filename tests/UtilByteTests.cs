/*
 * Tests the UtilByte helpers: hex text, little-endian writes into a byte array, copies that log an
 * error instead of throwing when a range does not fit, UTF-8 readers that stop at a zero byte, and
 * GBK conversions with a fixed or capped size.
 */
using System.Text;
using Eldeto.Util;
using Xunit;

namespace Eldeto.Tests
{
    public class UtilByteTests
    {
        [Fact]
        public void ToHexOverloads()
        {
            var bytes = new byte[] { 0x0a, 0xff, 0x10 };
            // The default is two upper-case digits per byte, "x2" gives lower case, and (1, 2)
            // means start at index 1 and take two bytes.
            Assert.Equal("AB", ((byte)0xab).ToHex());
            Assert.Equal("0AFF10", bytes.ToHex());
            Assert.Equal("0aff10", bytes.ToHex("x2"));
            Assert.Equal("FF10", bytes.ToHex(1, 2));
        }

        [Fact]
        public void WriteToIsLittleEndian()
        {
            var bytes = new byte[4];
            // -2 is stored as its two's complement, low byte first. 0x01020304 comes out as 4, 3,
            // 2, 1.
            bytes.WriteTo(0, -2);
            Assert.Equal(new byte[] { 0xfe, 0xff, 0xff, 0xff }, bytes);
            bytes.WriteTo(0, 0x01020304u);
            Assert.Equal(new byte[] { 4, 3, 2, 1 }, bytes);
            // Each write touches only its own width: the short written at index 1 changes bytes 1
            // and 2 and leaves the 4 and the 1 around them.
            bytes.WriteTo(1, (short)-2);
            Assert.Equal(new byte[] { 4, 0xfe, 0xff, 1 }, bytes);
            bytes.WriteTo(2, (ushort)0x0506);
            Assert.Equal(new byte[] { 4, 0xfe, 6, 5 }, bytes);
            bytes.WriteTo(3, (byte)9);
            Assert.Equal(new byte[] { 4, 0xfe, 6, 9 }, bytes);
        }

        [Fact]
        public void ArrayCopyCopiesOrLogsWhenAnArrayIsTooSmall()
        {
            var host = TestAdapter.Init();
            var target = new byte[4];
            // The arguments are source, source index, target, target index and count, so bytes 2
            // and 3 land at target[2..3].
            UtilByte.ArrayCopy(new byte[] { 1, 2, 3 }, 1, target, 2, 2);
            Assert.Equal(new byte[] { 0, 0, 2, 3 }, target);
            UtilByte.ArrayCopy(new byte[] { 7, 8, 9 }, target);
            Assert.Equal(new byte[] { 7, 8, 9, 3 }, target);
            // The trailing 2 is a count taken from the start of the source, so only target[0..1]
            // change.
            UtilByte.ArrayCopy(new byte[] { 1, 1, 1 }, target, 2);
            Assert.Equal(new byte[] { 1, 1, 9, 3 }, target);
            Assert.Empty(host.Errors);

            // Source index 1 plus 2 runs past the 2-byte source, and target index 3 plus 2 runs
            // past the 4-byte target. Each call logs one error and copies nothing.
            UtilByte.ArrayCopy(new byte[] { 5, 5 }, 1, target, 0, 2);
            UtilByte.ArrayCopy(new byte[] { 5, 5 }, 0, target, 3, 2);
            Assert.Equal(new byte[] { 1, 1, 9, 3 }, target);
            Assert.Equal(2, host.Errors.Count);
        }

        [Fact]
        public void TextReadersAndWriters()
        {
            var hi = new byte[] { 104, 105 };
            Assert.Equal("hi", hi.ToStr());
            Assert.Equal("i", hi.ToStr(1, 1));
            Assert.Equal("hi", hi.Utf8ToStr());
            Assert.Equal("i", hi.Utf8ToStr(1, 1));

            // A terminating 0 is appended, and null gives just that 0.
            Assert.Equal(new byte[] { 104, 105, 0 }, UtilByte.Utf8StringToUtf8Bytes("hi"));
            Assert.Equal(new byte[] { 0 }, UtilByte.Utf8StringToUtf8Bytes(null));

            Assert.Equal("hi", UtilByte.Utf8_BytesToString(new byte[] { 104, 105 }));
            Assert.Equal("hi", UtilByte.Utf8BytesToUtf8String_Common(new byte[] { 104, 105, 0, 120 }));
            // With no zero byte, the last byte is still left out. In the (1, 3) range, which holds
            // 105, 0, 120, the read stops at the 0.
            Assert.Equal("hi", UtilByte.Utf8BytesToUtf8String(new byte[] { 104, 105, 120 }));
            Assert.Equal("i", UtilByte.Utf8BytesToUtf8String(new byte[] { 104, 105, 0, 120 }, 1, 3));
            Assert.Equal("hi", UtilByte.EncodedBytesToString(new byte[] { 104, 105, 120 }));
            Assert.Equal("", UtilByte.EncodedBytesToString(null));
            Assert.Equal("ab", UtilByte.RemoveCharsUnused("ab\0cd"));
        }

        [Fact]
        public void GbkConversions()
        {
            var gbk = new byte[] { 0xd6, 0xd0, 0xce, 0xc4, 0x61, 0x62, 0x63 };
            Assert.Equal(gbk, UtilByte.Utf8StringToGBKBytes("中文abc"));
            Assert.Equal(new byte[] { 0xd6, 0xd0, 0xce, 0xc4, 0x61, 0x62, 0x63, 0, 0 }, UtilByte.Utf8StringToGBKBytes("中文abc", 9));
            // A size above the encoded length pads with zeros, a smaller size cuts the bytes, and
            // a given buffer is filled only to its own length.
            Assert.Equal(new byte[] { 0xd6, 0xd0, 0xce }, UtilByte.Utf8StringToGBKBytes("中文abc", 3));
            Assert.Equal(new byte[] { 0xd6, 0xd0, 0xce, 0xc4 }, UtilByte.Utf8StringToGBKBytes("中文abc", new byte[4]));

            int length;
            // length reports the bytes written, and the array holds just that many: 7 when 10 are
            // allowed, 5 when capped at 5.
            Assert.Equal(gbk, UtilByte.Utf8StringToGBKBytes("中文abc", 10, out length));
            Assert.Equal(7, length);
            Assert.Equal(new byte[] { 0xd6, 0xd0, 0xce, 0xc4, 0x61 }, UtilByte.Utf8StringToGBKBytes("中文abc", 5, out length));
            Assert.Equal(5, length);

            Assert.Equal("中文abc", UtilByte.GBKBytesToUtf8String(gbk));
            // The zero padding of the 9-byte form is dropped when decoding.
            Assert.Equal("中文abc", UtilByte.GBKBytesToUtf8String(UtilByte.Utf8StringToGBKBytes("中文abc", 9)));
        }
    }
}
