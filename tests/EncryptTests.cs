/*
 * Pins the outputs of CSecurity: the MD5 of a NUL-terminated string, the lower-cased login hash,
 * the web cipher at two characters per character and its round trip, the keys used by the password
 * helpers, and the fixed-width machine number.
 */
using Eldeto.Encrypt;
using Xunit;

namespace Eldeto.Tests
{
    public class EncryptTests
    {
        [Fact]
        public void MD5EncryptHashesTheCString()
        {
            string dest = "";
            // Hashing stops at '\0', so "zz" is ignored and the digest is that of "abc".
            Assert.True(CSecurity.MD5Encrypt("abc\0zz".ToCharArray(), ref dest));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", dest);
            // With true, the result is the middle 16 characters of the 32-digit digest.
            CSecurity.MD5Encrypt("abc".ToCharArray(), ref dest, true);
            Assert.Equal("3cd24fb0d6963f7d", dest);
        }

        [Fact]
        public void GameLoginPwdEncodeHashesTheLowerCasedPassword()
        {
            // Lower-casing "AbC" gives "abc", hence the same digest.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CSecurity.GameLoginPwdEncode("AbC"));
        }

        [Fact]
        public void WebEncryptGivesTwoCharactersPerCharacterAndDecryptsBack()
        {
            // 'H' + 'k' = 179 = 11 * 16 + 3: the digits at 3 and 11 of the cipher's list.
            Assert.Equal("ZU", CSecurity.WebEncrypt("H", "k"));
            string encrypted = CSecurity.WebEncrypt("Hello", "key-of-five");
            Assert.Equal(10, encrypted.Length);
            Assert.Equal("Hello", CSecurity.WebDecrypt(encrypted, "key-of-five"));
            // A text longer than the key repeats the key.
            Assert.Equal("Hello", CSecurity.WebDecrypt(CSecurity.WebEncrypt("Hello", "ky"), "ky"));
        }

        [Fact]
        public void PasswordsUseTheClassKeysAndClientPasswordsDecryptBack()
        {
            Assert.Equal(CSecurity.WebEncrypt("Secret12", "ENCODE_PASSWORD_KEY_PLACEHOLDER"), CSecurity.GetEncodePassword("Secret12"));
            string client = CSecurity.EncryptClientPassword("Secret12");
            // Eight characters go in and sixteen come out, two per character as with WebEncrypt.
            Assert.Equal(16, client.Length);
            Assert.Equal("Secret12", CSecurity.DecryptClientPassword(client));
        }

        [Fact]
        public void GetMachineNumWritesAFixedWidthCString()
        {
            var buffer = new sbyte[9];
            CSecurity.GetMachineNum(buffer, "1234");
            // The digits sit right-aligned before the last slot, the slots before them are filled
            // with '0', and the last slot is 0.
            Assert.Equal(new sbyte[] { 48, 48, 48, 48, 49, 50, 51, 52, 0 }, buffer);

            var small = new sbyte[4];
            CSecurity.GetMachineNum(small, "12345");
            // A number longer than the room keeps none of its digits: only the '0' fill and the
            // final 0 remain.
            Assert.Equal(new sbyte[] { 48, 48, 48, 0 }, small);
        }
    }
}
