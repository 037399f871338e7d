/*
 * Tests the RC4 and AES security handlers against reference versions of the PDF key algorithms,
 * built here from .NET's MD5, SHA-2 and AES and a hand-written RC4. Each test sets up a writer
 * handler, often a probe subclass that exposes its protected owner and user entries. It calls
 * ComputeKeys, then compares O, U and the ciphertext with values the helpers derive. A separate
 * reader handler, given only O and U, must then accept the passwords and decrypt. The tests always
 * call ComputeKeys before reading O or U or encrypting.
 */
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Security;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Security
{
    public class SecurityHandlerTests
    {
        // The 32-byte password padding of the PDF standard (algorithm 2, step a).
        private static readonly byte[] Pad =
        {
            0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08,
            0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A
        };

        /// <summary>
        /// A fixed 16-byte document ID, 11, 22, ... up to 176. 16 * 11 = 176 stays below 256, so
        /// the byte cast never wraps.
        /// </summary>
        private static readonly byte[] Id = Enumerable.Range(1, 16).Select(i => (byte)(i * 11)).ToArray();

        // P = 0xFFFFFFFC (every permission), low-order byte first.
        private static readonly byte[] AllPermissions = { 0xFC, 0xFF, 0xFF, 0xFF };

        /// <summary>
        /// This text is exactly 32 ASCII bytes, two AES blocks. PKCS7 padding therefore adds a full
        /// third block.
        /// </summary>
        private static readonly byte[] Plain = Encoding.ASCII.GetBytes("BT /F1 12 Tf (Secret text) Tj ET");

        [Theory]
        [InlineData("Key", "Plaintext", "BBF316E8D940AF0AD3")]
        [InlineData("Wiki", "pedia", "1021BF0420")]
        [InlineData("Secret", "Attack at dawn", "459448701A190F4FA514250A38D4")]
        public void Rc4MatchesPublishedVectors(string key, string text, string expected)
        {
            // Goes through the handler's own SetupRC4 and EncryptRC4 via the probe, not the local
            // Rc4 helper, so the vectors test the production cipher.
            byte[] result = new Rc4Probe().Rc4(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(text));
            // Convert.ToHexString gives uppercase hex with no separators, the same form as the
            // InlineData strings.
            Assert.Equal(expected, Convert.ToHexString(result));
        }

        [Theory]
        [InlineData(40)]
        [InlineData(128)]
        public void Rc4KeysFollowAlgorithms1To5AndRoundTrip(int keySize)
        {
            // A 128-bit key selects revision 3 in the reference, with 50 extra MD5 rounds and 19
            // extra RC4 passes. A 40-bit key uses revision 2: one MD5 and one RC4 pass.
            bool r3 = keySize == 128;
            // The key length in bytes: 5 for 40 bits, 16 for 128.
            int n = keySize / 8;

            // Algorithm 3: O from the padded (empty) owner and user passwords.
            byte[] hash = Md5(Pad);
            // Both passwords are empty, so the padded owner password is Pad itself. Revision 3
            // re-hashes the whole 16-byte digest here.
            for (int i = 0; r3 && i < 50; i++)
            {
                hash = Md5(hash);
            }
            // The first n bytes key RC4 over the padded user password, which is also Pad because
            // it is empty.
            byte[] ownerRc4Key = hash.Take(n).ToArray();
            byte[] o = Rc4(ownerRc4Key, Pad);
            // Passes 1 to 19 XOR each key byte with the pass number. For example, pass 3 turns key
            // byte 0x10 into 0x13.
            for (int i = 1; r3 && i < 20; i++)
            {
                o = Rc4(ownerRc4Key.Select(b => (byte)(b ^ i)).ToArray(), o);
            }

            // Algorithm 2: the file key.
            byte[] fileKey = Md5(Pad, o, AllPermissions, Id).Take(n).ToArray();
            // Unlike the owner loop, each round hashes only the first n bytes of the previous key.
            for (int i = 0; r3 && i < 50; i++)
            {
                fileKey = Md5(fileKey).Take(n).ToArray();
            }

            // Algorithms 4 and 5: U (only its first 16 bytes are defined in revision 3).
            byte[] u = r3 ? Md5(Pad, Id) : Pad;
            // Revision 2 encrypts the 32-byte Pad, while revision 3 encrypts the 16-byte MD5 of
            // Pad and ID. So u is 32 or 16 bytes long.
            u = Rc4(fileKey, u);
            for (int i = 1; r3 && i < 20; i++)
            {
                u = Rc4(fileKey.Select(b => (byte)(b ^ i)).ToArray(), u);
            }

            // No passwords are set, matching the empty passwords the reference values above
            // assume.
            Rc4Probe writer = new Rc4Probe { KeySize = keySize, EncryptMetadata = true, DocumentId = Id };
            writer.ComputeKeys(null);
            Assert.Equal(o, writer.O);
            // Only u.Length bytes are compared, 32 in revision 2 and 16 in revision 3. The rest of
            // writer.U is not checked.
            Assert.Equal(u, writer.U.Take(u.Length).ToArray());

            // Algorithm 1: the object key of object 7, generation 0, then RC4.
            byte[] objectKey = Md5(fileKey, new byte[] { 7, 0, 0, 0, 0 }).Take(Math.Min(n + 5, 16)).ToArray();
            // The expected object key appends 07 00 00 00 00 (object 7, generation 0) to the file
            // key. It keeps min(n + 5, 16) bytes: 10 for 40-bit keys, 16 for 128-bit keys.
            byte[] cipher = writer.Encrypt(Plain, 7, 0);
            Assert.Equal(Rc4(objectKey, Plain), cipher);

            // A reader given O and U accepts the empty user and owner passwords and decrypts.
            PdfRc4SecurityHandler reader = new PdfRc4SecurityHandler { KeySize = keySize, DocumentId = Id };
            // O and U were made from empty passwords, so a reader with no passwords passes both
            // checks.
            Assert.True(reader.CheckOwnerPassword(writer.U, writer.O));
            Assert.True(reader.CheckUserPassword(writer.U, writer.O));
            // Round trip of the stream overload: the plaintext is written to a PdfBlockStream,
            // rewound, encrypted, then decrypted with the reader's own key.
            PdfStream stream = reader.Decrypt(writer.Encrypt(ToStream(Plain), 7, 0), 7, 0);
            Assert.Equal(Plain, ReadAll(stream));
        }

        [Fact]
        public void Rc4RoundTripsWithUserAndOwnerPasswords()
        {
            // No KeySize is set. The expected cipher below uses 50 MD5 rounds and a full 16-byte
            // object key, so this default acts as 128-bit revision 3.
            Rc4Probe writer = new Rc4Probe { DocumentId = Id, UserPassword = "user", OwnerPassword = "owner" };
            writer.ComputeKeys(null);
            // "user" is 4 bytes, so the first 28 padding bytes bring it to 32.
            byte[] paddedUser = Concat(Encoding.ASCII.GetBytes("user"), Pad.Take(28).ToArray());
            byte[] cipher = writer.Encrypt(Plain, 7, 0);
            // The salt is empty because RC4 object keys get no sAlT suffix.
            Assert.Equal(Rc4(ObjectKey(Md5(paddedUser, writer.O, AllPermissions, Id), 7, new byte[0]), Plain), cipher);

            PdfRc4SecurityHandler user = new PdfRc4SecurityHandler { DocumentId = Id, UserPassword = "user" };
            Assert.True(user.CheckUserPassword(writer.U, writer.O));
            Assert.Equal(Plain, user.Decrypt(cipher, 7, 0));

            PdfRc4SecurityHandler owner = new PdfRc4SecurityHandler { DocumentId = Id, OwnerPassword = "owner" };
            Assert.True(owner.CheckOwnerPassword(writer.U, writer.O));
            // The owner password alone is enough to decrypt here, as well as to pass
            // CheckOwnerPassword.
            Assert.Equal(Plain, owner.Decrypt(cipher, 7, 0));

            // The owner password given as the user password must fail the user check.
            Assert.False(new PdfRc4SecurityHandler { DocumentId = Id, UserPassword = "owner" }.CheckUserPassword(writer.U, writer.O));
        }

        [Fact]
        public void AUserPasswordAloneAlsoKeysTheOwnerEntry()
        {
            Rc4Probe rc4 = new Rc4Probe { DocumentId = Id, UserPassword = "secret" };
            rc4.ComputeKeys(null);
            // With no owner password set, the owner entry is keyed by the user password. An empty
            // owner password fails, and "secret" as the owner password passes.
            Assert.False(new PdfRc4SecurityHandler { DocumentId = Id }.CheckOwnerPassword(rc4.U, rc4.O));
            Assert.True(new PdfRc4SecurityHandler { DocumentId = Id, OwnerPassword = "secret" }.CheckOwnerPassword(rc4.U, rc4.O));

            // The same rule is checked for AES-256 revision 5.
            AesProbe aes = new AesProbe { KeySize = 256, UserPassword = "secret" };
            aes.ComputeKeys(null);
            Assert.False(new PdfAesSecurityHandler { KeySize = 256, Revision = 5 }.CheckOwnerPassword(aes.U, aes.O));
            Assert.True(new PdfAesSecurityHandler { KeySize = 256, Revision = 5, OwnerPassword = "secret" }.CheckOwnerPassword(aes.U, aes.O));
        }

        [Fact]
        public void PlainMetadataTakesA128BitKeyWithTheRevision4Step()
        {
            // Version 4 revision 4 has no 40-bit key; its file key hashes FF FF FF FF after the ID.
            Rc4Probe writer = new Rc4Probe { KeySize = 40, EncryptMetadata = false, DocumentId = Id };
            writer.ComputeKeys(null);
            // The 40-bit request still gives a full 16-byte MD5 key. FF FF FF FF follows the ID,
            // and ObjectKey then applies 50 rounds without truncating.
            byte[] fileKey = Md5(Pad, writer.O, AllPermissions, Id, new byte[] { 0xFF, 0xFF, 0xFF, 0xFF });
            Assert.Equal(Rc4(ObjectKey(fileKey, 7, new byte[0]), Plain), writer.Encrypt(Plain, 7, 0));
        }

        [Fact]
        public void PermissionFlagsGiveP()
        {
            // -3900 is 0xFFFFF0C4. Low byte C4 sets bits 3, 7 and 8, and F0 sets bits 13 to 16.
            PdfRc4SecurityHandler handler = new PdfRc4SecurityHandler
            {
                EnablePrint = true,
                HighQualityPrint = false,
                EnableDocumentChange = false,
                EnableContentExtraction = false,
                EnableAnnotationsAndFieldsEdit = false,
                EnableFormsFill = false,
                EnableContentExtractionForAccessibility = false,
                EnableDocumentAssembly = false
            };
            // Printing (bit 3) alone: bits 1, 2, 4 to 6 and 9 to 12 clear, the others set.
            Assert.Equal(-3900, (int)handler.Permissions);
        }

        [Fact]
        public void Aes128StringsAreStandardCbcAfterARandomIv()
        {
            AesProbe writer = new AesProbe { DocumentId = Id };
            writer.ComputeKeys(null);
            // The expected AES-128 object key carries the sAlT suffix after the object number and
            // generation.
            byte[] objectKey = ObjectKey(Md5(Pad, writer.O, AllPermissions, Id), 9, Encoding.ASCII.GetBytes("sAlT"));
            PdfAesSecurityHandler reader = new PdfAesSecurityHandler { DocumentId = Id };
            Assert.True(reader.CheckUserPassword(writer.U, writer.O));

            byte[] cipher = writer.Encrypt(Plain, 9, 0);
            // Two encryptions of the same text differ in their first 16 bytes, the IV, so each
            // call draws a fresh one.
            Assert.NotEqual(cipher.Take(16), writer.Encrypt(Plain, 9, 0).Take(16));
            using (Aes aes = Aes.Create())
            {
                aes.Key = objectKey;
                // The first 16 bytes are the IV, and the rest is standard CBC with PKCS7 padding.
                // For the 32-byte Plain that makes 16 + 48 bytes.
                Assert.Equal(Plain, aes.DecryptCbc(cipher.AsSpan(16), cipher.AsSpan(0, 16)));
                byte[] iv = Enumerable.Repeat((byte)3, 16).ToArray();
                Assert.Equal(Plain, reader.Decrypt(Concat(iv, aes.EncryptCbc(Plain, iv)), 9, 0));

                // A last block whose padding bytes disagree is dropped; the blocks before it stay.
                byte[] badPadding = Concat(Plain.Take(16).ToArray(), Enumerable.Repeat((byte)1, 15).ToArray(), new byte[] { 2 });
                // badPadding is 32 bytes ending in fifteen 1s and a 2, which is not valid PKCS7.
                // The reader drops that last block and returns the first 16 bytes.
                Assert.Equal(Plain.Take(16), reader.Decrypt(Concat(iv, aes.EncryptCbc(badPadding, iv, PaddingMode.None)), 9, 0));
            }
        }

        [Theory]
        [InlineData(5)]
        [InlineData(6)]
        public void Aes256OpensEntriesBuiltByAlgorithms8To10(int revision)
        {
            // A fixed 32-byte file key: 200, 199, ... down to 169.
            byte[] fileKey = Enumerable.Range(0, 32).Select(i => (byte)(200 - i)).ToArray();
            // The handler must turn "Öwner" into these same UTF-8 bytes, or the owner hashes below
            // would differ.
            byte[] owner = Encoding.UTF8.GetBytes("Öwner");
            // Bytes 0-7 are U's validation salt and 8-15 its key salt. Bytes 16-23 and 24-31 do
            // the same for O.
            byte[] salts = Enumerable.Range(0, 32).Select(i => (byte)(i * 7)).ToArray();

            // Algorithm 8 with the empty user password, algorithm 9 with the owner password.
            byte[] u = Concat(Hash(revision, new byte[0], salts.Take(8).ToArray(), null), salts.Take(16).ToArray());
            // U is 32 hash bytes plus 16 salt bytes, so Skip(40) takes the key salt, salts 8 to
            // 15. UE is the file key encrypted under that hash with a zero IV.
            byte[] ue = AesNoPad(Hash(revision, new byte[0], u.Skip(40).ToArray(), null), fileKey);
            // The owner hashes take in all 48 bytes of U, unlike the user ones.
            byte[] o = Concat(Hash(revision, owner, salts.Skip(16).Take(8).ToArray(), u), salts.Skip(16).ToArray());
            byte[] oe = AesNoPad(Hash(revision, owner, o.Skip(40).ToArray(), u), fileKey);

            // Algorithm 10: P = -3904, metadata encrypted.
            byte[] perms = AesNoPad(fileKey, Concat(BitConverter.GetBytes(-3904), new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, (byte)'T', (byte)'a', (byte)'d', (byte)'b', 1, 2, 3, 4 }));

            byte[] cipher;
            using (Aes aes = Aes.Create())
            {
                aes.Key = fileKey;
                byte[] iv = Enumerable.Repeat((byte)5, 16).ToArray();
                cipher = Concat(iv, aes.EncryptCbc(Plain, iv));
            }

            PdfAesSecurityHandler user = new PdfAesSecurityHandler { KeySize = 256, Revision = revision };
            Assert.True(user.CheckUserPassword(u, o));
            // true recovers the file key through UE (user) and false through OE (owner).
            // Permissions is then read back from Perms, here -3904 (0xFFFFF0C0).
            user.RecoverFileKey(true, u, ue, o, oe, perms);
            Assert.Equal(-3904, user.Permissions);
            // Revisions 5 and 6 use the file key itself for every object, so object 3 decrypts
            // with it directly.
            Assert.Equal(Plain, user.Decrypt(cipher, 3, 0));

            PdfAesSecurityHandler ownerReader = new PdfAesSecurityHandler { KeySize = 256, Revision = revision, OwnerPassword = "Öwner" };
            Assert.True(ownerReader.CheckOwnerPassword(u, o));
            ownerReader.RecoverFileKey(false, u, ue, o, oe, perms);
            Assert.Equal(Plain, ownerReader.Decrypt(cipher, 3, 0));

            PdfAesSecurityHandler wrong = new PdfAesSecurityHandler { KeySize = 256, Revision = revision, OwnerPassword = "Owner" };
            // "Owner" differs from "Öwner" only in its first letter, which is enough to fail the
            // hash comparison.
            Assert.False(wrong.CheckOwnerPassword(u, o));
        }

        [Fact]
        public void Aes256WriterMakesEntriesOfAlgorithm2B()
        {
            AesProbe writer = new AesProbe { KeySize = 256, UseEnhancedPasswordValidation = true, OwnerPassword = "owner" };
            writer.ComputeKeys(null);
            byte[] u = writer.U;
            byte[] o = writer.O;
            // Bytes 32-39 of each entry are its validation salt. Both hashes follow algorithm 2.B,
            // and the owner hash also takes in U.
            Assert.Equal(Hash(6, new byte[0], u.Skip(32).Take(8).ToArray(), null), u.Take(32).ToArray());
            Assert.Equal(Hash(6, Encoding.UTF8.GetBytes("owner"), o.Skip(32).Take(8).ToArray(), u), o.Take(32).ToArray());

            PdfAesSecurityHandler reader = new PdfAesSecurityHandler { KeySize = 256, Revision = 6, OwnerPassword = "owner" };
            // The user password is empty, so the user check passes along with the owner check.
            Assert.True(reader.CheckUserPassword(u, o));
            Assert.True(reader.CheckOwnerPassword(u, o));
        }

        [Theory]
        [InlineData("a\u00A0b", "a b")]
        [InlineData("x\u00ADy\u200Dz", "xyz")]
        [InlineData("\uFB01\u2168", "fiIX")]
        [InlineData("e\u0301\u1100\u1161\u11A8", "\u00E9\uAC01")]
        [InlineData("a\u0302\u0323", "\u1EAD")]
        public void PasswordsArePreparedWithSaslPrep(string password, string expected)
        {
            // Each case covers one SASLprep step: no-break space maps to space, soft hyphen and
            // joiner are dropped, ligature and Roman numeral fold under NFKC, and combining marks
            // and Hangul jamo compose.
            Assert.Equal(expected, DomainResolver.PreparePassword(password));
        }

        // Algorithm 2.B (revision 6) or a single SHA-256 (revision 5) of password, salt and U.
        private static byte[] Hash(int revision, byte[] password, byte[] salt, byte[] u)
        {
            // U adds its first 48 bytes to the hash input, or nothing when null, as for the user
            // entries.
            byte[] extra = u == null ? new byte[0] : u.Take(48).ToArray();
            byte[] k = SHA256.HashData(Concat(password, salt, extra));
            if (revision == 5)
            {
                return k;
            }
            int round = 0;
            byte[] e;
            do
            {
                // K1 repeats password, K and U 64 times. Its length is a multiple of 64, so CBC
                // without padding accepts it.
                byte[] k1 = Enumerable.Repeat(Concat(password, k, extra), 64).SelectMany(b => b).ToArray();
                using (Aes aes = Aes.Create())
                {
                    aes.Key = k.Take(16).ToArray();
                    // AES-128 keyed with K's first 16 bytes, using the next 16 as IV.
                    e = aes.EncryptCbc(k1, k.Skip(16).Take(16).ToArray(), PaddingMode.None);
                }
                // The first 16 bytes of E, read as a big-endian unsigned number. Reversing makes
                // them little-endian for BigInteger, and the trailing 0 keeps the value positive.
                BigInteger first = new BigInteger(e.Take(16).Reverse().Concat(new byte[] { 0 }).ToArray());
                int mod = (int)(first % 3);
                // A remainder of 0, 1 or 2 picks SHA-256, SHA-384 or SHA-512, so K may be 32, 48
                // or 64 bytes long.
                k = mod == 0 ? SHA256.HashData(e) : mod == 1 ? SHA384.HashData(e) : SHA512.HashData(e);
                round++;
            }
            while (round < 64 || e[e.Length - 1] > round - 32);
            // The loop ran at least 64 rounds and then stopped once E's last byte was at most
            // round - 32. For example, after round 64 a last byte of 31 or less ends it. Only 32
            // bytes of K are kept.
            return k.Take(32).ToArray();
        }

        private static byte[] AesNoPad(byte[] key, byte[] data)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                // Zero IV and no padding, so the data must be a whole number of blocks: 32 bytes
                // for the file key, 16 for Perms.
                return aes.EncryptCbc(data, new byte[16], PaddingMode.None);
            }
        }

        private static byte[] Rc4(byte[] key, byte[] data)
        {
            byte[] s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            for (int i = 0, j = 0; i < 256; i++)
            {
                // The key schedule: S starts as 0 to 255, and each i swaps S[i] with S[j]. j moves
                // by S[i] plus the next key byte, cycling through the key.
                j = (j + s[i] + key[i % key.Length]) & 255;
                (s[i], s[j]) = (s[j], s[i]);
            }
            byte[] result = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 255;
                j = (j + s[i]) & 255;
                (s[i], s[j]) = (s[j], s[i]);
                // Each output byte is the data XOR S[S[i] + S[j]]. The & 255 masks keep every
                // index in 0 to 255.
                result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 255]);
            }
            return result;
        }

        // Algorithm 1 from the first MD5 of algorithm 2: 50 more rounds, then the object key.
        private static byte[] ObjectKey(byte[] firstHash, byte objectNumber, byte[] salt)
        {
            byte[] fileKey = firstHash;
            for (int i = 0; i < 50; i++)
            {
                fileKey = Md5(fileKey);
            }
            // The object number is one byte followed by zeros, which fits numbers below 256 with
            // generation 0. 16 bytes + 5 exceeds 16, so the MD5 result is used whole.
            return Md5(fileKey, new byte[] { objectNumber, 0, 0, 0, 0 }, salt);
        }

        private static byte[] Md5(params byte[][] parts)
        {
            return MD5.HashData(Concat(parts));
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        private static PdfStream ToStream(byte[] data)
        {
            PdfBlockStream stream = new PdfBlockStream();
            stream.Write(data, 0, data.Length);
            // Rewinds so the handler reads the written bytes from the start.
            stream.Position = 0;
            return stream;
        }

        private static byte[] ReadAll(Stream stream)
        {
            MemoryStream memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }

        private sealed class Rc4Probe : PdfRc4SecurityHandler
        {
            /// <summary>
            /// Exposes the handler's protected owner entry bytes, read after ComputeKeys.
            /// </summary>
            public byte[] O => ownerKey;

            public byte[] U => userKey;

            public byte[] Rc4(byte[] key, byte[] data)
            {
                byte[] result = new byte[data.Length];
                // Builds the RC4 schedule from the whole key, then encrypts data into result.
                SetupRC4(key, 0, key.Length);
                EncryptRC4(data, 0, data.Length, result);
                return result;
            }
        }

        private sealed class AesProbe : PdfAesSecurityHandler
        {
            public byte[] O => ownerKey;

            public byte[] U => userKey;
        }
    }
}
