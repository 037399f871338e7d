using System;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class PageDictionaryTests
    {
        // NIST SP 800-38A, F.2.1 CBC-AES128.Encrypt, first block.
        private static readonly byte[] Key = Convert.FromHexString("2b7e151628aed2a6abf7158809cf4f3c");
        private static readonly byte[] Iv = Convert.FromHexString("000102030405060708090a0b0c0d0e0f");
        private static readonly byte[] Plain = Convert.FromHexString("6bc1bee22e409f96e93d7e117393172a");
        private static readonly byte[] Cipher = Convert.FromHexString("7649abac8119b246cee98e9b12e9197d");

        [Fact]
        public void EncryptsInPiecesAndPadsTheLastBlock()
        {
            PageDictionary cipher = new PageDictionary();
            cipher.SplitQueue(true, Iv, Key);
            byte[] output = new byte[32];

            // The full block is held back until more input or the final flush arrives.
            Assert.Equal(0, cipher.CloneDialog(5));
            int written = cipher.SplitSelection(Plain, 0, 5, output, 0);
            written += cipher.SplitSelection(Plain, 5, 11, output, written);
            Assert.Equal(0, written);
            Assert.Equal(32, cipher.ShowDatabase(0));
            written += cipher.ListResource(output, written);

            Assert.Equal(32, written);
            Assert.Equal(Cipher, output[..16]);
        }

        [Fact]
        public void DecryptionStripsThePadding()
        {
            PageDictionary encryptor = new PageDictionary();
            encryptor.SplitQueue(true, Iv, Key);
            byte[] encrypted = new byte[32];
            int length = encryptor.SplitSelection(Plain, 0, 10, encrypted, 0);
            length += encryptor.ListResource(encrypted, length);

            PageDictionary decryptor = new PageDictionary();
            decryptor.SplitQueue(false, Iv, Key);
            byte[] decrypted = new byte[32];
            int count = decryptor.SplitSelection(encrypted, 0, length, decrypted, 0);
            count += decryptor.ListResource(decrypted, count);

            Assert.Equal(16, length);
            Assert.Equal(10, count);
            Assert.Equal(Plain[..10], decrypted[..10]);
        }
    }
}
