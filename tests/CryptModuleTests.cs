/*
 * xUnit tests for CryptModule that check a round trip, that empty IV and key match a fixed pair,
 * and a known ciphertext for a short key and an overlong IV.
 */
using System;
using System.Text;
using TelvaNia;
using Xunit;

namespace Tests
{
    public class CryptModuleTests
    {
        /// <summary>
        /// Each call builds and initializes a fresh instance, so the two results compared in one
        /// test share no state.
        /// </summary>
        private static byte[] Encrypt(string iv, string key, string text)
        {
            CryptModule crypt = new CryptModule();
            crypt.Initialize(iv, key);
            return crypt.EncryptAES(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void DecryptGivesTheTextBack()
        {
            CryptModule crypt = new CryptModule();
            crypt.Initialize("vector", "secret");
            byte[] cipher = crypt.EncryptAES(Encoding.UTF8.GetBytes("暗号テスト"));
            // The ciphertext must differ from the plain UTF-8 bytes.
            Assert.NotEqual(Encoding.UTF8.GetBytes("暗号テスト"), cipher);
            // The trailing zero bytes from padding are trimmed before comparing.
            Assert.Equal("暗号テスト", Encoding.UTF8.GetString(crypt.DecryptAES(cipher)).TrimEnd('\0'));
        }

        [Fact]
        public void EmptyKeyAndVectorUseTheDefaults()
        {
            // The same text under the empty pair and under the explicit pair must give equal
            // ciphertexts.
            Assert.Equal(Encrypt("inputvector", "password", "abc"), Encrypt("", "", "abc"));
        }

        [Fact]
        public void ShortKeyIsRepeatedAndLongVectorIsCut()
        {
            // AES-128-CBC(key "abcabcabcabcabca", IV "0123456789abcdef", "hello" + 11 zero bytes), computed with another implementation
            Assert.Equal("dsdcVHaSmLmkOv4niAM3TA==", Convert.ToBase64String(Encrypt("0123456789abcdefXYZ", "abc", "hello")));
        }
    }
}
