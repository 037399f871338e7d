using System;
using System.Security.Cryptography;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Security
{
    /// <summary>
    /// The standard security handler that encrypts strings and streams with AES, with a 128-bit
    /// key (revision 4) or a 256-bit key (revision 5, or 6 with enhanced password validation).
    /// </summary>
    public class PdfAesSecurityHandler : PdfStandardSecurityHandler
    {
        /// <summary>
        /// The bytes appended to the object key data of AES-128 (algorithm 1, step b).
        /// </summary>
        private static readonly byte[] AesSalt = new byte[] { 0x73, 0x41, 0x6C, 0x54 };

        private RandomNumberGenerator random = RandomNumberGenerator.Create();
        private bool enhancedValidation;
        private byte[] fileKey;
        private byte[] ownerEncryptedKey;
        private byte[] userEncryptedKey;
        private byte[] encryptedPermissions;

        /// <summary>
        /// Initializes a new AES security handler with a 128-bit key.
        /// </summary>
        public PdfAesSecurityHandler()
        {
        }

        /// <summary>
        /// Gets or sets whether a 256-bit key uses the hardened password hash of revision 6
        /// instead of the single SHA-256 of revision 5.
        /// </summary>
        public bool UseEnhancedPasswordValidation
        {
            get
            {
                return enhancedValidation;
            }
            set
            {
                enhancedValidation = value;
            }
        }

        /// <summary>
        /// Derives the keys. A 256-bit key is made at random and wrapped under the user and the
        /// owner password (algorithms 8, 9 and 10); shorter keys follow the RC4 revisions.
        /// </summary>
        /// <param name="ownerEntry">The O entry read from a file, or null when writing.</param>
        internal override void ComputeKeys(byte[] ownerEntry)
        {
            if (KeySize != 256)
            {
                base.ComputeKeys(ownerEntry);
                return;
            }
            Revision = enhancedValidation ? 6 : 5;
            fileKey = NewBytes(32);
            byte[] user = PreparePassword(UserPassword);
            byte[] owner = PreparePassword(string.IsNullOrEmpty(OwnerPassword) ? UserPassword : OwnerPassword);
            userKey = NewKeyEntry(user, null);
            userEncryptedKey = WrapKey(true, PasswordHash(user, userKey, 40, null), fileKey);
            ownerKey = NewKeyEntry(owner, userKey);
            ownerEncryptedKey = WrapKey(true, PasswordHash(owner, ownerKey, 40, userKey), fileKey);
            byte[] permissions = NewBytes(16);
            BitConverter.GetBytes((int)Permissions).CopyTo(permissions, 0);
            permissions[4] = permissions[5] = permissions[6] = permissions[7] = 0xFF;
            permissions[8] = (byte)(EncryptMetadata ? 'T' : 'F');
            permissions[9] = (byte)'a';
            permissions[10] = (byte)'d';
            permissions[11] = (byte)'b';
            encryptedPermissions = WrapKey(true, fileKey, permissions);
        }

        /// <summary>
        /// Recovers the 256-bit file key of a file opened with its user or its owner password
        /// (algorithm 2.A) and takes the permissions from the Perms entry when it decrypts to a
        /// valid block.
        /// </summary>
        /// <param name="isUser">True when the user password was accepted, false for the owner password.</param>
        /// <param name="u">The U entry.</param>
        /// <param name="ue">The UE entry.</param>
        /// <param name="o">The O entry.</param>
        /// <param name="oe">The OE entry.</param>
        /// <param name="perms">The Perms entry.</param>
        internal void RecoverFileKey(bool isUser, byte[] u, byte[] ue, byte[] o, byte[] oe, byte[] perms)
        {
            if (isUser)
            {
                fileKey = WrapKey(false, PasswordHash(PreparePassword(UserPassword), u, 40, null), ue);
            }
            else
            {
                byte[] userEntry = new byte[48];
                Array.Copy(u, userEntry, 48);
                fileKey = WrapKey(false, PasswordHash(PreparePassword(OwnerPassword), o, 40, userEntry), oe);
            }
            if (perms != null && perms.Length >= 16)
            {
                byte[] permissions = WrapKey(false, fileKey, perms);
                if (permissions[9] == 'a' && permissions[10] == 'd' && permissions[11] == 'b')
                {
                    Permissions = BitConverter.ToInt32(permissions, 0);
                }
            }
        }

        /// <summary>
        /// Encrypts the bytes of a string with the key of its object.
        /// </summary>
        internal override byte[] Encrypt(byte[] data, int objectNumber, int generation)
        {
            return data == null ? null : Crypt(true, data, objectNumber, generation);
        }

        /// <summary>
        /// Decrypts the bytes of a string with the key of its object.
        /// </summary>
        internal override byte[] Decrypt(byte[] data, int objectNumber, int generation)
        {
            return data == null ? null : Crypt(false, data, objectNumber, generation);
        }

        /// <summary>
        /// Builds the encryption dictionary: version 4 revision 4 with an AESV2 crypt filter for a
        /// 128-bit key, version 5 with an AESV3 crypt filter and the OE, UE and Perms entries for
        /// a 256-bit key.
        /// </summary>
        internal override PdfCosDictionaryContainer BuildEncryptionDictionary()
        {
            PdfCosDictionaryContainer dictionary = base.BuildEncryptionDictionary();
            if (KeySize != 256)
            {
                AddVersion(dictionary, 4, 4, PdfNames.AESV2);
                return dictionary;
            }
            AddVersion(dictionary, 5, Revision, new PdfCosName(XmlFileSite.SaveToolbox(158298)));
            dictionary[XmlFileSite.SaveToolbox(158245)] = new PdfCosString(ownerEncryptedKey);
            dictionary[XmlFileSite.SaveToolbox(158238)] = new PdfCosString(userEncryptedKey);
            dictionary[PdfNames.Perms] = new PdfCosString(encryptedPermissions);
            return dictionary;
        }

        /// <summary>
        /// Encrypts or decrypts with AES in CBC mode and PKCS#7 padding through FileService; the
        /// first 16 bytes of the encrypted data are the initialization vector.
        /// </summary>
        /// <param name="encrypt">True to encrypt, false to decrypt.</param>
        /// <param name="data">The input bytes.</param>
        /// <param name="objectNumber">The object number.</param>
        /// <param name="generation">The generation number.</param>
        /// <returns>The output bytes.</returns>
        private byte[] Crypt(bool encrypt, byte[] data, int objectNumber, int generation)
        {
            byte[] key = KeySize == 256 ? fileKey : GetObjectEncryptionKey(objectNumber, generation, AesSalt);
            if (encrypt)
            {
                return new FileService(true, key, NewBytes(16)).ProcessAll(data);
            }
            if (data.Length < 16)
            {
                return new byte[0];
            }
            byte[] iv = new byte[16];
            byte[] body = new byte[data.Length - 16];
            Array.Copy(data, iv, 16);
            Array.Copy(data, 16, body, 0, body.Length);
            return new FileService(false, key, iv).ProcessAll(body);
        }

        /// <summary>
        /// Makes a U or O entry: the hash of the password with a random validation salt, the
        /// validation salt and a random key salt.
        /// </summary>
        /// <param name="password">The prepared password.</param>
        /// <param name="userEntry">The U entry for the O entry, else null.</param>
        /// <returns>The 48-byte entry.</returns>
        private byte[] NewKeyEntry(byte[] password, byte[] userEntry)
        {
            byte[] entry = NewBytes(48);
            Array.Copy(PasswordHash(password, entry, 32, userEntry), entry, 32);
            return entry;
        }

        /// <summary>
        /// Encrypts or decrypts whole blocks with AES-256 in CBC mode, a zero initialization
        /// vector and no padding.
        /// </summary>
        /// <param name="encrypt">True to encrypt, false to decrypt.</param>
        /// <param name="key">The 32-byte key.</param>
        /// <param name="data">The data, a multiple of 16 bytes long.</param>
        /// <returns>The output bytes.</returns>
        private static byte[] WrapKey(bool encrypt, byte[] key, byte[] data)
        {
            TreeNodeProvider cipher = new TreeNodeProvider();
            cipher.Initialize(encrypt, new byte[16], key);
            byte[] result = new byte[data.Length / 16 * 16];
            for (int i = 0; i < result.Length; i += 16)
            {
                cipher.TransformBlock(data, i, result, i);
            }
            return result;
        }

        /// <summary>
        /// Makes an array of random bytes.
        /// </summary>
        /// <param name="count">The number of bytes.</param>
        /// <returns>The random bytes.</returns>
        private byte[] NewBytes(int count)
        {
            byte[] bytes = new byte[count];
            random.GetBytes(bytes);
            return bytes;
        }
    }
}
