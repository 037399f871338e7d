/*
 * Derives the keys of the standard password-based PDF encryption and checks passwords against a
 * parsed encryption dictionary. For writing, ComputeKeys pads both passwords to 32 bytes, then
 * derives the owner entry, the file key and the user entry in that order, each step feeding the
 * next through shared fields. For reading, CreateFromEncryptionDictionary picks a
 * PdfAesSecurityHandler or PdfRc4SecurityHandler from the dictionary's numbers and crypt filter,
 * and CreateAndAuthenticate tries the given password as user password, then as owner password. Key
 * size 256 takes its own path through PasswordHash and ComputeStrongHash. Per-object keys come
 * from GetObjectEncryptionKey, which needs ComputeKeys to have run.
 */
using System;
using System.IO;
using System.Text;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Security
{
public abstract class PdfStandardSecurityHandler : PdfSecurityHandler
{
    /// <summary>
    /// Hash object for the key derivation; ComputeKeys and CheckOwnerPassword create a new one, and
    /// GetObjectEncryptionKey needs it set.
    /// </summary>
    internal ConnectionQueue logAvailable;
    /// <summary>
    /// 32-byte constant that pads short passwords and that ComputeUserKey encrypts or hashes into
    /// the user entry.
    /// </summary>
    private byte[] optionsToken = new byte[32]
    {
        40, 191, 78, 94, 78, 117, 138, 65,
        100, 0, 78, 86, 255, 250, 1, 8,
        46, 46, 0, 182, 208, 104, 62, 128,
        47, 12, 169, 254, 100, 83, 105, 122
    };
    /// <summary>
    /// RC4 permutation shared by SetupRC4 and EncryptRC4, so each EncryptRC4 here follows a
    /// SetupRC4 with the key it needs.
    /// </summary>
    protected byte[] stateRC4 = new byte[256];
    /// <summary>
    /// 32-byte owner entry, computed by ComputeOwnerKey or copied from the dictionary's entry when
    /// reading.
    /// </summary>
    protected byte[] ownerKey = new byte[32];
    /// <summary>
    /// Owner password padded to 32 bytes by PadPasswords; when there is no owner password, the user
    /// password takes its place.
    /// </summary>
    private byte[] windowCount = new byte[32];
    /// <summary>
    /// 32-byte user entry; for key size 128 or revision 3 only bytes 0 to 15 are compared, and
    /// bytes 16 to 31 are random.
    /// </summary>
    protected byte[] userKey = new byte[32];
    /// <summary>
    /// User password padded to 32 bytes by PadPasswords.
    /// </summary>
    private byte[] parentId = new byte[32];
    private bool optionsSet;
    /// <summary>
    /// User password text; windowInstance holds its encoded bytes.
    /// </summary>
    private string managerInstance;
    /// <summary>
    /// Owner password text.
    /// </summary>
    private string timerCount;
    /// <summary>
    /// Key size in bits; 128 gives a 16-byte file key, every other value except 256 gives a 5-byte
    /// key.
    /// </summary>
    private int handlerSet;
    /// <summary>
    /// Revision; value 3 forces the 50 re-hashes and 19 extra RC4 passes even when the key size is
    /// not 128.
    /// </summary>
    private int namesList;
    private bool previousManager;
    /// <summary>
    /// Permission bit field written to and read from the dictionary.
    /// </summary>
    private long currentLine;
    private byte[] queryID;
    /// <summary>
    /// File key made by ComputeEncryptionKey, 16 or 5 bytes.
    /// </summary>
    private byte[] variableMap;
    /// <summary>
    /// Length of each per-object key: 16 for key size 128, otherwise 10.
    /// </summary>
    private int node;
    /// <summary>
    /// Encoded user password; CheckOwnerPassword overwrites it with the password it recovers from
    /// the owner entry.
    /// </summary>
    private byte[] windowInstance;

    public bool EncryptMetadata
    {
        get
        {
            return optionsSet;
        }
        set
        {
            optionsSet = value;
            // Plain metadata needs version 4 revision 4, which has no 40-bit key.
            if (!optionsSet && handlerSet == 40)
            {
                handlerSet = 128;
            }
        }
    }

    public string UserPassword
    {
        get
        {
            return managerInstance;
        }
        set
        {
            managerInstance = value;
            // Keeping the bytes in step with the string means PadPasswords always sees the current
            // user password.
            windowInstance = managerInstance != null ? PageService.Instance.Encode(managerInstance) : null;
        }
    }

    public string OwnerPassword
    {
        get
        {
            return timerCount;
        }
        set
        {
            timerCount = value;
        }
    }

    public virtual int KeySize
    {
        get
        {
            return handlerSet;
        }
        set
        {
            handlerSet = value;
        }
    }

    public bool EnablePrint
    {
        get
        {
            // Each permission flag is one bit of currentLine; the getter tests that bit and the
            // setter sets or clears it.
            return (currentLine & 4) == 4;
        }
        set
        {
            if (value)
            {
                currentLine |= 4L;
            }
            else
            {
                // -5 is the complement of 4, so this clears only bit 4 and leaves every other
                // permission as it was.
                currentLine &= -5;
            }
        }
    }

    public bool HighQualityPrint
    {
        get
        {
            return (currentLine & 2048) == 2048;
        }
        set
        {
            if (value)
            {
                currentLine |= 2048L;
            }
            else
            {
                currentLine &= -2049;
            }
        }
    }

    public bool EnableDocumentChange
    {
        get
        {
            return (currentLine & 8) == 8;
        }
        set
        {
            if (value)
            {
                currentLine |= 8L;
            }
            else
            {
                currentLine &= -9;
            }
        }
    }

    public bool EnableAnnotationsAndFieldsEdit
    {
        get
        {
            return (currentLine & 32) == 32;
        }
        set
        {
            if (value)
            {
                currentLine |= 32L;
            }
            else
            {
                currentLine &= -33;
            }
        }
    }

    public bool EnableFormsFill
    {
        get
        {
            return (currentLine & 256) == 256;
        }
        set
        {
            if (value)
            {
                currentLine |= 256L;
            }
            else
            {
                currentLine &= -257;
            }
        }
    }

    public bool EnableDocumentAssembly
    {
        get
        {
            return (currentLine & 1024) == 1024;
        }
        set
        {
            if (value)
            {
                currentLine |= 1024L;
            }
            else
            {
                currentLine &= -1025;
            }
        }
    }

    public bool EnableContentExtraction
    {
        get
        {
            return (currentLine & 0x10) == 16;
        }
        set
        {
            if (value)
            {
                currentLine |= 16L;
            }
            else
            {
                currentLine &= -17;
            }
        }
    }

    public bool EnableContentExtractionForAccessibility
    {
        get
        {
            return (currentLine & 0x200) == 512;
        }
        set
        {
            if (value)
            {
                currentLine |= 512L;
            }
            else
            {
                currentLine &= -513;
            }
        }
    }

    internal int Revision
    {
        get
        {
            return namesList;
        }
        set
        {
            namesList = value;
        }
    }

    internal bool PublishPane
    {
        get
        {
            return previousManager;
        }
        set
        {
            previousManager = value;
        }
    }

    internal long Permissions
    {
        get
        {
            return currentLine;
        }
        set
        {
            currentLine = value;
        }
    }

    internal byte[] DocumentId
    {
        get
        {
            return queryID;
        }
        set
        {
            queryID = value;
        }
    }

    public PdfStandardSecurityHandler()
    {
        // 4294967292 is 0xFFFFFFFC, every bit set but the lowest two, so all eight Enable flags
        // start as true.
        currentLine = 4294967292L;
        managerInstance = null;
        timerCount = null;
        handlerSet = 128;
        optionsSet = true;
    }

    internal override void PrepareForWriting()
    {
        // Null makes ComputeKeys derive a new owner entry from the passwords instead of copying
        // one.
        ComputeKeys(null);
    }

    /// <summary>
    /// The order matters: the owner key needs the padded passwords, the file key hashes the owner
    /// key, and the user key is encrypted with the file key. A non-null argument is an existing
    /// owner entry of at least 32 bytes, copied as it is.
    /// </summary>
    internal virtual void ComputeKeys(byte[] optionsSet)
    {
        logAvailable = new ConnectionQueue();
        PadPasswords();
        ComputeOwnerKey(optionsSet);
        ComputeEncryptionKey();
        ComputeUserKey();
        // node is the length GetObjectEncryptionKey cuts its hash to.
        if (handlerSet == 128)
        {
            node = 16;
        }
        else
        {
            node = 10;
        }
    }

    /// <summary>
    /// Fills parentId from the user password and windowCount from the owner password, each padded
    /// with leading bytes of optionsToken to exactly 32 bytes. Example: a 5-byte password takes
    /// bytes 0 to 4 and optionsToken's first 27 bytes fill positions 5 to 31.
    /// </summary>
    private void PadPasswords()
    {
        if (windowInstance == null)
        {
            // With no user password the padded form is the whole 32-byte constant.
            Array.Copy(optionsToken, 0, parentId, 0, 32);
        }
        else
        {
            // Passwords longer than 32 bytes are cut to their first 32 bytes.
            Array.Copy(windowInstance, 0, parentId, 0, Math.Min(windowInstance.Length, 32));
            if (windowInstance.Length < 32)
            {
                Array.Copy(optionsToken, 0, parentId, managerInstance.Length, 32 - windowInstance.Length);
            }
        }
        // An empty or missing owner password falls back to the user password bytes, and if those
        // are missing too, to the constant alone.
        byte[] array = !string.IsNullOrEmpty(timerCount) ? PageService.Instance.Encode(timerCount) : windowInstance;
        if (array == null || array.Length == 0)
        {
            Array.Copy(optionsToken, 0, windowCount, 0, 32);
            return;
        }
        Array.Copy(array, 0, windowCount, 0, Math.Min(array.Length, 32));
        if (array.Length < 32)
        {
            Array.Copy(optionsToken, 0, windowCount, array.Length, 32 - array.Length);
        }
    }

    /// <summary>
    /// Hashes the padded user password, the owner entry, the four permission bytes, the document id
    /// and, for unencrypted metadata, four 0xFF bytes, then keeps the first 16 or 5 bytes as the
    /// file key.
    /// </summary>
    private void ComputeEncryptionKey()
    {
        variableMap = new byte[handlerSet == 128 ? 16 : 5];
        MemoryStream memoryStream = new MemoryStream();
        memoryStream.Write(parentId, 0, parentId.Length);
        memoryStream.Write(ownerKey, 0, ownerKey.Length);
        long num = Permissions;
        byte[] array = new byte[4];
        // Permissions go in low byte first; the default 4294967292 gives FC FF FF FF.
        array[0] = (byte)num;
        array[1] = (byte)(num >> 8);
        array[2] = (byte)(num >> 16);
        array[3] = (byte)(num >> 24);
        memoryStream.Write(array, 0, 4);
        // Without a document id the id step is simply left out of the hash input.
        if (queryID != null)
        {
            memoryStream.Write(queryID, 0, queryID.Length);
        }
        // These four bytes make the key differ whenever EncryptMetadata is false, so the writer
        // and the reader must agree on that flag.
        if (!optionsSet)
        {
            memoryStream.WriteByte(byte.MaxValue);
            memoryStream.WriteByte(byte.MaxValue);
            memoryStream.WriteByte(byte.MaxValue);
            memoryStream.WriteByte(byte.MaxValue);
        }
        byte[] array2 = logAvailable.ComputeHash(memoryStream.ToArray());
        Array.Copy(array2, 0, variableMap, 0, variableMap.Length);
        // For 128-bit keys or revision 3 the key is hashed 50 more times, each time over only the
        // kept 16 or 5 bytes.
        if (handlerSet == 128 || namesList == 3)
        {
            for (int i = 0; i < 50; i++)
            {
                Array.Copy(logAvailable.ComputeHash(variableMap), 0, variableMap, 0, variableMap.Length);
                // Reset clears the hash object between rounds so each round starts from fresh
                // input.
                logAvailable.Reset();
            }
        }
    }

    /// <summary>
    /// Builds the 32-byte owner entry by encrypting the padded user password with RC4 under a key
    /// derived from the padded owner password, or copies a given entry.
    /// </summary>
    private void ComputeOwnerKey(byte[] optionsSet)
    {
        if (optionsSet == null)
        {
            // The RC4 key is the first 16 or 5 bytes of the hash of the padded owner password,
            // hashed 50 more times for key size 128 or revision 3.
            byte[] array = logAvailable.ComputeHash(windowCount);
            if (handlerSet == 128 || namesList == 3)
            {
                for (int i = 0; i < 50; i++)
                {
                    array = logAvailable.ComputeHash(array);
                }
            }
            byte[] array2 = new byte[handlerSet == 128 ? 16 : 5];
            Array.Copy(array, 0, array2, 0, array2.Length);
            SetupRC4(array2, 0, array2.Length);
            // First pass encrypts parentId into ownerKey.
            EncryptRC4(parentId, 0, ownerKey.Length, ownerKey);
            if (handlerSet == 128 || namesList == 3)
            {
                // Passes 1 to 19 re-encrypt ownerKey with the base key XORed with the pass number;
                // CheckOwnerPassword undoes them from 19 down to 0.
                for (int j = 1; j < 20; j++)
                {
                    for (int k = 0; k < array2.Length; k++)
                    {
                        array2[k] = (byte)(array[k] ^ j);
                    }
                    SetupRC4(array2, 0, array2.Length);
                    EncryptRC4(ownerKey, 0, ownerKey.Length, ownerKey);
                }
            }
        }
        else
        {
            // Reading case: the dictionary's owner entry is taken as given, so the derived file
            // key matches the one used when the file was written.
            Array.Copy(optionsSet, 0, ownerKey, 0, ownerKey.Length);
        }
    }

    /// <summary>
    /// For key size 128 or revision 3 the user entry is the hash of the constant and document id,
    /// encrypted 20 times with RC4; otherwise it is the constant encrypted once with the file key.
    /// </summary>
    private void ComputeUserKey()
    {
        if (handlerSet == 128 || namesList == 3)
        {
            MemoryStream memoryStream = new MemoryStream();
            // The document id, when present, follows the constant in the hash input.
            memoryStream.Write(optionsToken, 0, optionsToken.Length);
            if (queryID != null)
            {
                memoryStream.Write(queryID, 0, queryID.Length);
            }
            byte[] array = logAvailable.ComputeHash(memoryStream.ToArray());
            // Only 16 bytes of the hash are kept; the remaining 16 are filled below.
            Array.Copy(array, 0, userKey, 0, 16);
            SetupRC4(variableMap, 0, variableMap.Length);
            EncryptRC4(userKey, 0, userKey.Length, userKey);
            // Passes 1 to 19 use the file key XORed with the pass number, reusing the hash buffer
            // as key storage.
            for (int i = 1; i < 20; i++)
            {
                for (int j = 0; j < variableMap.Length; j++)
                {
                    array[j] = (byte)(variableMap[j] ^ i);
                }
                SetupRC4(array, 0, variableMap.Length);
                EncryptRC4(userKey, 0, 16, userKey);
            }
            // Bytes 16 to 31 are random, which is why CheckUserPassword compares only 16 bytes in
            // this case.
            Random random = new Random();
            for (int k = 16; k < 32; k++)
            {
                userKey[k] = (byte)random.Next(256);
            }
        }
        else
        {
            // Single pass with the file key over all 32 bytes of the constant.
            SetupRC4(variableMap, 0, variableMap.Length);
            EncryptRC4(optionsToken, 0, optionsToken.Length, userKey);
        }
    }

    /// <summary>
    /// Hashes the file key, the low three bytes of the object number, the low two bytes of the
    /// generation and an optional salt, then keeps node bytes. Example: object 0x012345, generation
    /// 0 gives 45 23 01 00 00 after the file key.
    /// </summary>
    protected byte[] GetObjectEncryptionKey(int objectID, int generationNumber, byte[] salt)
    {
        // Higher bytes of the object and generation numbers are dropped, so numbers that differ
        // only there share a key.
        byte[] array = new byte[5];
        array[0] = (byte)objectID;
        array[1] = (byte)(objectID >> 8);
        array[2] = (byte)(objectID >> 16);
        array[3] = (byte)generationNumber;
        array[4] = (byte)(generationNumber >> 8);
        MemoryStream memoryStream = new MemoryStream();
        memoryStream.Write(variableMap, 0, variableMap.Length);
        memoryStream.Write(array, 0, array.Length);
        if (salt != null)
        {
            memoryStream.Write(salt, 0, salt.Length);
        }
        byte[] array2 = logAvailable.ComputeHash(memoryStream.ToArray());
        // node must not exceed the hash length, which holds for 16 and 10 since at least 16 bytes
        // are copied from this hash elsewhere.
        byte[] array3 = new byte[node];
        Array.Copy(array2, 0, array3, 0, node);
        return array3;
    }

    /// <summary>
    /// RC4 key schedule over key[offset .. offset+length); length must be at least 1 because the
    /// key index wraps with % length.
    /// </summary>
    protected void SetupRC4(byte[] key, int offset, int length)
    {
        int num = 0;
        int num2 = 0;
        for (int i = 0; i < 256; i++)
        {
            stateRC4[i] = (byte)i;
        }
        for (int j = 0; j < 256; j++)
        {
            // num is relative to offset, so a key inside a larger array works without copying.
            num2 = ((key[num + offset] + stateRC4[j] + num2) & 0xFF);
            byte b = stateRC4[j];
            stateRC4[j] = stateRC4[num2];
            stateRC4[num2] = b;
            // Wrapping the key index repeats short keys: a 5-byte key is read 51 full times and
            // once more partly over the 256 steps.
            num = (num + 1) % length;
        }
    }

    /// <summary>
    /// Reads length bytes of dataIn from offset and writes them to dataOut from index 0, so passing
    /// the same array with offset 0 works in place.
    /// </summary>
    protected void EncryptRC4(byte[] dataIn, int offset, int length, byte[] dataOut)
    {
        // length becomes the end index of the input range.
        length += offset;
        int num = 0;
        int num2 = 0;
        for (int i = offset; i < length; i++)
        {
            num2 = ((num2 + 1) & 0xFF);
            num = ((stateRC4[num2] + num) & 0xFF);
            byte b = stateRC4[num2];
            stateRC4[num2] = stateRC4[num];
            stateRC4[num] = b;
            // The counters start at zero on each call, so a stream that must continue across calls
            // would need one call for all of it.
            dataOut[i - offset] = (byte)(dataIn[i] ^ stateRC4[(stateRC4[num2] + stateRC4[num]) & 0xFF]);
        }
    }

    /// <summary>
    /// Checks the U entry in optionsSet against the password; managerInstance here is the owner
    /// entry, and this.managerInstance is the user password field.
    /// </summary>
    internal bool CheckUserPassword(byte[] optionsSet, byte[] managerInstance)
    {
        bool result = true;
        if (optionsSet == null)
        {
            return false;
        }
        // Key size 256: the first 32 bytes of U must equal the hash of the prepared user password
        // with the 8-byte salt at U[32..40).
        if (handlerSet == 256)
        {
            if (optionsSet.Length < 48)
            {
                return false;
            }
            // The salt offset 32 reads bytes 32 to 39, which the 48-byte check above guarantees
            // exist.
            byte[] array4 = PasswordHash(PreparePassword(this.managerInstance), optionsSet, 32, null);
            for (int i = 0; i < 32; i++)
            {
                if (optionsSet[i] != array4[i])
                {
                    result = false;
                    break;
                }
            }
        }
        else
        {
            // An owner entry shorter than 32 bytes would make ComputeOwnerKey's copy fail, so such
            // input is rejected here.
            if (managerInstance != null && managerInstance.Length < ownerKey.Length)
            {
                return false;
            }
            // Recomputes every key from the current passwords and the file's owner entry, so on
            // success the file key is ready for decrypting.
            ComputeKeys(managerInstance);
            // 16 bytes are compared when the user entry has random tail bytes; otherwise all 32.
            int num2 = (handlerSet != 128 && namesList != 3) ? 32 : 16;
            if (optionsSet.Length < num2)
            {
                return false;
            }
            for (int j = 0; j < num2; j++)
            {
                if (optionsSet[j] != userKey[j])
                {
                    result = false;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Checks the owner password: for key size 256 by a salted hash, otherwise by decrypting the
    /// owner entry to recover the user password and then checking that.
    /// </summary>
    internal bool CheckOwnerPassword(byte[] optionsSet, byte[] managerInstance)
    {
        if (handlerSet == 256)
        {
            // Both entries must hold the 32-byte hash plus 16 salt bytes.
            if (managerInstance == null || managerInstance.Length < 48 || optionsSet == null || optionsSet.Length < 48)
            {
                return false;
            }
            byte[] userEntry = new byte[48];
            // The first 48 bytes of U are part of the owner hash input, so a changed U makes the
            // owner check fail.
            Array.Copy(optionsSet, userEntry, 48);
            byte[] array4 = PasswordHash(PreparePassword(timerCount), managerInstance, 32, userEntry);
            bool result = true;
            for (int i = 0; i < 32; i++)
            {
                if (managerInstance[i] != array4[i])
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
        // Here managerInstance is the owner entry from the file.
        if (managerInstance == null || managerInstance.Length < 32)
        {
            return false;
        }
        // Pads the passwords again and rebuilds the RC4 key the same way ComputeOwnerKey does.
        logAvailable = new ConnectionQueue();
        PadPasswords();
        byte[] array7 = logAvailable.ComputeHash(windowCount);
        if (handlerSet == 128 || namesList == 3)
        {
            for (int j = 0; j < 50; j++)
            {
                array7 = logAvailable.ComputeHash(array7);
            }
        }
        byte[] array8 = new byte[handlerSet == 128 ? 16 : 5];
        Array.Copy(array7, 0, array8, 0, array8.Length);
        byte[] array9 = new byte[32];
        // A 40-bit key without revision 3 was made with one RC4 pass, so one pass decrypts it.
        if (handlerSet == 40 && namesList != 3)
        {
            SetupRC4(array8, 0, array8.Length);
            EncryptRC4(managerInstance, 0, array9.Length, array9);
        }
        else
        {
            Array.Copy(managerInstance, 0, array9, 0, array9.Length);
            // Running the passes from 19 down to 0 undoes ComputeOwnerKey's passes 0 to 19 in
            // reverse order, since each RC4 pass is its own inverse.
            for (int num2 = 19; num2 >= 0; num2--)
            {
                for (int k = 0; k < array8.Length; k++)
                {
                    array8[k] = (byte)(array7[k] ^ num2);
                }
                SetupRC4(array8, 0, array8.Length);
                EncryptRC4(array9, 0, array9.Length, array9);
            }
        }
        // The decrypted 32 bytes become the user password bytes, so CheckUserPassword's
        // ComputeKeys pads from them.
        windowInstance = array9;
        return CheckUserPassword(optionsSet, managerInstance);
    }

    /// <summary>
    /// Prepares a password for revisions 5 and 6: SASLprep, UTF-8, at most 127 bytes.
    /// </summary>
    /// <param name="password">The password; null is the empty password.</param>
    /// <returns>The password bytes.</returns>
    protected static byte[] PreparePassword(string password)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(DomainResolver.PreparePassword(password ?? ""));
        if (bytes.Length > 127)
        {
            Array.Resize(ref bytes, 127);
        }
        return bytes;
    }

    /// <summary>
    /// Hashes a password with an 8-byte salt and, for the owner, the U entry: SHA-256 in
    /// revision 5, the hash of algorithm 2.B in revision 6.
    /// </summary>
    /// <param name="password">The prepared password.</param>
    /// <param name="salt">The array that holds the salt.</param>
    /// <param name="saltOffset">The offset of the salt.</param>
    /// <param name="userEntry">The first 48 bytes of the U entry, or null.</param>
    /// <returns>The 32-byte hash.</returns>
    protected byte[] PasswordHash(byte[] password, byte[] salt, int saltOffset, byte[] userEntry)
    {
        // The U entry adds 48 bytes to the input only for the owner hash.
        int length = userEntry == null ? 0 : 48;
        byte[] input = new byte[password.Length + 8 + length];
        Array.Copy(password, input, password.Length);
        Array.Copy(salt, saltOffset, input, password.Length, 8);
        if (userEntry != null)
        {
            Array.Copy(userEntry, 0, input, password.Length + 8, 48);
        }
        byte[] hash = new EmulatorType().ComputeHash(input);
        return Revision == 6 ? ComputeStrongHash(password, hash, userEntry) : hash;
    }

    /// <summary>
    /// Starts from the hash k and repeats rounds: 64 copies of password, k and u are
    /// block-transformed with a key and IV taken from k, then hashed with one of three hash objects
    /// chosen from the result.
    /// </summary>
    protected byte[] ComputeStrongHash(byte[] password, byte[] k, byte[] u)
    {
        PartitionTable[] array = new PartitionTable[3]
        {
            new EmulatorType(),
            new SymbolService(384),
            new SymbolService(512)
        };
        byte[] array2 = new byte[65536];
        byte[] array3 = new byte[16];
        byte[] array4 = new byte[16];
        int num = 0;
        int num2 = 1;
        byte[] array5 = new byte[65536];
        // At least 64 rounds run; after that the loop goes on while the round number minus 32 is
        // below the last output byte, so a last byte of 40 at round 64 forces another round.
        for (int i = 0; i < 64 || i - 32 < array5[num2 - 1]; i++)
        {
            num = 0;
            // 64 copies make the buffer length a multiple of 16 whatever the part lengths, so the
            // 16-byte block loop covers it exactly. Example: 10, 32 and no u give 64 × 42 = 2688
            // bytes.
            for (int j = 0; j < 64; j++)
            {
                Buffer.BlockCopy(password, 0, array2, num, password.Length);
                num += password.Length;
                Buffer.BlockCopy(k, 0, array2, num, k.Length);
                num += k.Length;
                if (u != null)
                {
                    Buffer.BlockCopy(u, 0, array2, num, u.Length);
                    num += u.Length;
                }
            }
            // num2 keeps the used length; the rest of the buffers is ignored.
            num2 = num;
            Buffer.BlockCopy(k, 0, array3, 0, 16);
            Buffer.BlockCopy(k, 16, array4, 0, 16);
            TreeNodeProvider treeNodeProvider = new TreeNodeProvider();
            // k's bytes 16 to 31 and 0 to 15 are passed to Initialize; k must be at least 32 bytes
            // long.
            treeNodeProvider.Initialize(true, array4, array3);
            num = 0;
            while (num < num2)
            {
                treeNodeProvider.TransformBlock(array2, num, array5, num);
                num += 16;
            }
            // The sum of the first 16 output bytes modulo 3 picks the hash: 0 the EmulatorType, 1
            // SymbolService(384), 2 SymbolService(512). Example: sixteen bytes of 1 give 16 mod 3
            // = 1.
            int num3 = 0;
            for (int k2 = 0; k2 < 16; k2++)
            {
                num3 %= 3;
                num3 += array5[k2] % 3;
                num3 %= 3;
            }
            // Only the used length num2 is hashed.
            k = array[num3].ComputeHash(array5, 0, num2);
        }
        // A longer hash from the last round is cut to its first 32 bytes.
        if (k.Length > 32)
        {
            byte[] array6 = new byte[32];
            Buffer.BlockCopy(k, 0, array6, 0, 32);
            k = array6;
        }
        return k;
    }

    internal override byte[] Encrypt(byte[] optionsSet, int managerInstance, int timerCount)
    {
        return optionsSet;
    }

    internal override byte[] Decrypt(byte[] optionsSet, int managerInstance, int timerCount)
    {
        return optionsSet;
    }

    /// <summary>
    /// Encrypts the data of a stream with the key of its object, through the overload for bytes.
    /// </summary>
    internal override PdfStream Encrypt(PdfStream optionsSet, int managerInstance, int timerCount)
    {
        return ToStream(Encrypt(ReadAll(optionsSet), managerInstance, timerCount));
    }

    /// <summary>
    /// Decrypts the data of a stream with the key of its object, through the overload for bytes.
    /// </summary>
    internal override PdfStream Decrypt(PdfStream optionsSet, int managerInstance, int timerCount)
    {
        return ToStream(Decrypt(ReadAll(optionsSet), managerInstance, timerCount));
    }

    /// <summary>
    /// Writes the handler's dictionary entries: a fixed name, the key size, the owner and user
    /// entries as strings and the permissions.
    /// </summary>
    internal override PdfCosDictionaryContainer BuildEncryptionDictionary()
    {
        PdfCosDictionary pdfCosDictionary = new PdfCosDictionary();
        pdfCosDictionary[XmlFileSite.SaveToolbox(157970)] = new PdfCosName(XmlFileSite.SaveToolbox(157985));
        pdfCosDictionary[XmlFileSite.SaveToolbox(36609)] = new PdfCosNumber((double)handlerSet);
        pdfCosDictionary[XmlFileSite.SaveToolbox(1676)] = new PdfCosString(ownerKey);
        pdfCosDictionary[XmlFileSite.SaveToolbox(452)] = new PdfCosString(userKey);
        // The cast to int keeps the low 32 bits, so the default 4294967292 is written as -4.
        pdfCosDictionary[XmlFileSite.SaveToolbox(188)] = new PdfCosNumber((double)(int)Permissions);
        PdfCosDictionaryContainer result = new PdfCosDictionaryContainer(pdfCosDictionary);
        return result;
    }

    /// <summary>
    /// Writes the version and the revision of the handler to the encryption dictionary and, from
    /// version 4 on, the standard crypt filter that strings and streams use.
    /// </summary>
    /// <param name="dictionary">The encryption dictionary.</param>
    /// <param name="version">The algorithm version (V).</param>
    /// <param name="revision">The handler revision (R).</param>
    /// <param name="method">The crypt filter method (V2, AESV2 or AESV3).</param>
    protected void AddVersion(PdfCosDictionary dictionary, int version, int revision, PdfCosName method)
    {
        dictionary[PdfNames.V] = new PdfCosNumber(version);
        dictionary[PdfNames.R] = new PdfCosNumber(revision);
        if (version >= 4)
        {
            PdfCosDictionary filter = new PdfCosDictionary();
            filter[PdfNames.CFM] = method;
            filter[PdfNames.AuthEvent] = PdfNames.DocOpen;
            // Length is in bytes: key size 128 gives 16, 256 gives 32.
            filter[PdfNames.Length] = new PdfCosNumber(handlerSet / 8);
            PdfCosDictionary filters = new PdfCosDictionary();
            filters[PdfNames.StdCF] = filter;
            dictionary[PdfNames.CF] = filters;
            dictionary[PdfNames.StmF] = PdfNames.StdCF;
            dictionary[PdfNames.StrF] = PdfNames.StdCF;
            // The entry is written only when false, since the reader defaults it to true.
            if (!optionsSet)
            {
                dictionary[PdfNames.EncryptMetadata] = new PdfCosBoolean(false);
            }
        }
    }

    /// <summary>
    /// Gives the handler for the data of a stream: a metadata stream passes unencrypted when
    /// EncryptMetadata is false, every other stream goes through this handler.
    /// </summary>
    /// <param name="stream">The stream dictionary.</param>
    /// <returns>This handler, or a pass-through handler for plain metadata.</returns>
    internal override PdfSecurityHandler StreamHandler(PdfCosDictionary stream)
    {
        // Metadata streams are recognised by the Type entry of the stream dictionary.
        if (optionsSet || !PdfNames.Metadata.Equals(stream[PdfNames.Type]))
        {
            return this;
        }
        return new RegistryTable();
    }

    /// <summary>
    /// Builds the handler for a parsed dictionary and authenticates the password; a null dictionary
    /// yields a RegistryTable.
    /// </summary>
    internal static PdfSecurityHandler CreateAndAuthenticate(PdfCosDictionaryContainer optionsSet, byte[] managerInstance, string timerCount)
    {
        if (optionsSet == null)
        {
            return new RegistryTable();
        }
        byte[] handlerSet;
        byte[] namesList;
        byte[] previousManager;
        byte[] currentLine;
        byte[] queryID;
        PdfStandardSecurityHandler pdfStandardSecurityHandler = CreateFromEncryptionDictionary(optionsSet, managerInstance, timerCount, out handlerSet, out namesList, out previousManager, out currentLine, out queryID);
        // handlerSet holds the U entry and namesList the O entry, as read by
        // CreateFromEncryptionDictionary.
        bool flag = pdfStandardSecurityHandler.CheckUserPassword(handlerSet, namesList);
        if (!flag)
        {
            bool flag2 = pdfStandardSecurityHandler.CheckOwnerPassword(handlerSet, namesList);
            if (!flag2)
            {
                // Thrown when the password passes neither as user nor as owner password.
                throw new ClientDictionary(XmlFileSite.SaveToolbox(158004));
            }
        }
        // Key size 256 needs the file key recovered from further entries; flag tells
        // RecoverFileKey whether the user password matched.
        if (pdfStandardSecurityHandler.KeySize == 256)
        {
            (pdfStandardSecurityHandler as PdfAesSecurityHandler).RecoverFileKey(flag, handlerSet, previousManager, namesList, currentLine, queryID);
        }
        return pdfStandardSecurityHandler;
    }

    /// <summary>
    /// Reads the dictionary's numbers and byte entries, rejects unsupported combinations, and
    /// creates the matching subclass with permissions, revision, password, document id and key size
    /// set.
    /// </summary>
    internal static PdfStandardSecurityHandler CreateFromEncryptionDictionary(PdfCosDictionaryContainer optionsSet, byte[] managerInstance, string timerCount, out byte[] handlerSet, out byte[] namesList, out byte[] previousManager, out byte[] currentLine, out byte[] queryID)
    {
        string text = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(157970), "");
        if (text != XmlFileSite.SaveToolbox(157985))
        {
            throw new TextFileTree(XmlFileSite.SaveToolbox(158091));
        }
        int num = optionsSet.GetIntegerOrDefault(XmlFileSite.SaveToolbox(168), -1);
        int num2 = optionsSet.GetIntegerOrDefault(XmlFileSite.SaveToolbox(14009), -1);
        // Accepted (num, num2) pairs are (1,2), (1,3), (2,2), (2,3), (4,4), (5,5) and (5,6); a
        // missing entry reads as -1 and is rejected.
        if ((num != 1 || num2 != 2) && (num != 1 || num2 != 3) && (num != 2 || num2 != 3) && (num != 2 || num2 != 2) && (num != 5 || num2 != 5) && (num != 5 || num2 != 6) && (num != 4 || num2 != 4))
        {
            throw new TextFileTree(XmlFileSite.SaveToolbox(158144));
        }
        // The permission value is read as a number and truncated to long; missing gives -1.
        long num3 = (long)optionsSet.GetNumberOrDefault(XmlFileSite.SaveToolbox(188), -1.0);
        int num4 = optionsSet.GetIntegerOrDefault(XmlFileSite.SaveToolbox(36609), -1);
        handlerSet = optionsSet.GetBytesOrDefault(XmlFileSite.SaveToolbox(452), null);
        if (handlerSet == null)
        {
            throw new TextFileTree(XmlFileSite.SaveToolbox(158203));
        }
        namesList = optionsSet.GetBytesOrDefault(XmlFileSite.SaveToolbox(1676), null);
        previousManager = optionsSet.GetBytesOrDefault(XmlFileSite.SaveToolbox(158238), null);
        currentLine = optionsSet.GetBytesOrDefault(XmlFileSite.SaveToolbox(158245), null);
        queryID = optionsSet.GetBytesOrDefault(XmlFileSite.SaveToolbox(158252), null);
        PdfStandardSecurityHandler pdfStandardSecurityHandler = null;
        // Pairs (4,4), (5,5) and (5,6) choose the subclass from the crypt filter named by a string
        // entry.
        if ((num == 4 && num2 == 4) || (num == 5 && num2 == 6) || (num == 5 && num2 == 5))
        {
            string text2 = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(158265), "");
            PdfCosDictionary pdfCosDictionary = optionsSet[PdfNames.CF] as PdfCosDictionary;
            if (pdfCosDictionary != null)
            {
                PdfCosDictionary pdfCosDictionary2 = pdfCosDictionary[text2] as PdfCosDictionary;
                if (pdfCosDictionary2 != null)
                {
                    string text3 = pdfCosDictionary2.GetStringOrDefault(XmlFileSite.SaveToolbox(158276), "");
                    // Either of the two filter method names gives the AES handler, any other gives
                    // RC4; num2 6 turns on enhanced validation.
                    if (text3 == XmlFileSite.SaveToolbox(158285) || text3 == XmlFileSite.SaveToolbox(158298))
                    {
                        pdfStandardSecurityHandler = new PdfAesSecurityHandler();
                        if (num2 == 6)
                        {
                            (pdfStandardSecurityHandler as PdfAesSecurityHandler).UseEnhancedPasswordValidation = true;
                        }
                    }
                    else
                    {
                        pdfStandardSecurityHandler = new PdfRc4SecurityHandler();
                    }
                }
            }
            // A missing filter dictionary or entry falls back to the number: 5 gives AES, 4 gives
            // RC4.
            if (pdfStandardSecurityHandler == null)
            {
                pdfStandardSecurityHandler = num == 5 ? (PdfStandardSecurityHandler)new PdfAesSecurityHandler { UseEnhancedPasswordValidation = num2 == 6 } : new PdfRc4SecurityHandler();
            }
            // A missing entry defaults to true.
            pdfStandardSecurityHandler.EncryptMetadata = optionsSet.GetBooleanOrDefault(XmlFileSite.SaveToolbox(158311), true);
        }
        else
        {
            pdfStandardSecurityHandler = new PdfRc4SecurityHandler();
        }
        // Permissions, revision and document id must be set before authentication because
        // ComputeEncryptionKey and ComputeUserKey hash them.
        pdfStandardSecurityHandler.Permissions = num3;
        pdfStandardSecurityHandler.Revision = num2;
        pdfStandardSecurityHandler.UserPassword = timerCount;
        // One password serves as both user and owner password; the caller's checks decide which
        // role it matches.
        pdfStandardSecurityHandler.OwnerPassword = timerCount;
        pdfStandardSecurityHandler.DocumentId = managerInstance;
        // num 1 always means a 40-bit key; otherwise the key size entry is used, with -1 if it is
        // missing.
        if (num == 1)
        {
            pdfStandardSecurityHandler.KeySize = 40;
        }
        else
        {
            pdfStandardSecurityHandler.KeySize = num4;
        }
        return pdfStandardSecurityHandler;
    }
}
}
