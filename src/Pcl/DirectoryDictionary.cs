/*
 * Static helpers over bytes and characters: a skip-ahead search for a byte pattern, range
 * comparison, whitespace and delimiter tests, name escaping with #XX hex codes and its reverse,
 * and fast buffer filling. EscapeName uses IsDelimiter and IsWhitespace to decide which characters
 * to escape. The private constructor prevents instances from being created outside the class, so
 * every method is called statically.
 */
using System;

namespace Mivoza.Pdf.Pcl
{
    //byte methods
    internal class DirectoryDictionary
    {
        private DirectoryDictionary()
        {
        }

        /// <summary>
        /// Returns the index of the first match of needle at or after start, or -1 if there is
        /// none. Each alignment compares bytes right to left, then shifts based on the mismatched
        /// byte. An empty needle matches at start whenever start is within the haystack.
        /// </summary>
        internal static int IndexOf(byte[] haystack, int start, byte[] needle)
        {
            int index = 0;
            // HSPN[b] holds the distance from the last occurrence of byte b in needle to needle's
            // end; bytes absent from needle stay 0. For needle "abc" the values are a=2, b=1, c=0.
            byte[] HSPN = new byte[256];
            for (index = 0; index < needle.Length; ++index)
            {
                HSPN[needle[index]] = (byte)(needle.Length - index - 1);
            }
            for (index = start; index <= haystack.Length - needle.Length; )
            {
                int j = needle.Length - 1;
                for (; j >= 0 && needle[j] == haystack[index + j]; --j) ;

                if (j < 0)
                    return index;

                // The shift lines up the last occurrence of the mismatched haystack byte under it,
                // with a minimum of 1. For needle "abc" mismatching at j=2 on an 'a', the shift is
                // 2 - 3 + 1 + 2 = 2; an absent byte gives 0, so the shift becomes 1.
                index += Math.Max(HSPN[haystack[index + j]] - needle.Length + 1 + j, 1);
            }
            return -1;
        }

        internal static bool BytesEqual(byte[] first, int firstOffset, byte[] second, int secondOffset, int length)
        {
            bool result = true;
            for (int i = 0; i < length; ++i)
            {
                if (first[firstOffset + i] != second[secondOffset + i])
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        internal static bool IsWhitespace(int character)
        {
            switch (character)
            {
                case 9:
                case 12:
                case 13:
                case 0x20:
                case 0x0:
                case 0xa:
                    return true;
            }
            return false;
        }

        internal static bool IsDelimiter(int character)
        {
            return character == 0x28 || character == 0x29 ||
                   character == 0x3c || character == 0x3e ||
                   character == 0x5b || character == 0x5d || character == 0x7b ||
                   character == 0x7d || character == 0x2f;
        }

        internal static string EscapeName(string name)
        {
            return EscapeName(name, false);
        }

        /// <summary>
        /// With hasPrefix, the first character of name is not examined and the builder starts with
        /// a fixed prefix character in its place. For example, "a b#" becomes "a#20b#23".
        /// </summary>
        internal static string EscapeName(string name, bool hasPrefix)
        {
            System.Text.StringBuilder encodedString = new System.Text.StringBuilder(hasPrefix ? "\u062F" : "");

            for (int i = hasPrefix ? 1 : 0; i < name.Length; ++i)
            {
                if (IsDelimiter(name[i]) || IsWhitespace(name[i]) || name[i] > 127
                    || name[i] == '#' || name[i] == '%')
                {
                    // Characters above 127 are written as their code in the reader's WinAnsi table;
                    // a character that table lacks is narrowed to its low byte.
                    byte code = PageService.Instance.HasCode(name[i]) ? PageService.Instance.Encode(name[i].ToString())[0] : (byte)name[i];
                    encodedString.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "#{0:X2}", code);
                }
                else
                {
                    encodedString.Append(name[i]);
                }
            }
            return encodedString.ToString();
        }

        /// <summary>
        /// Reverses EscapeName for codes up to 0xFF, so "a#20b" becomes "a b". Each '#' must be
        /// followed by two hex digits; otherwise Substring or int.Parse throws.
        /// </summary>
        internal static string UnescapeName(string encodedName)
        {
            if (encodedName == null)
                return "";

            System.Text.StringBuilder decodedNameBuilder = new System.Text.StringBuilder();

            for (int index = 0; index < encodedName.Length; ++index)
            {
                if (encodedName[index] == '#')
                {
                    string code = encodedName.Substring(index + 1, 2);
                    int charCode = int.Parse(code, System.Globalization.NumberStyles.HexNumber);

                    decodedNameBuilder.Append((char)charCode);
                    index += 2;
                }
                else
                {
                    decodedNameBuilder.Append(encodedName[index]);
                }
            }
                return decodedNameBuilder.ToString();
        }

        internal static void Fill(byte[] buffer, byte value)
        {
            int size = 32;
            int copied = 0;
            // Sets up to 32 bytes one at a time, then doubles the filled prefix with BlockCopy.
            // Because copied equals size before each copy, source and destination never overlap.
            // For 100 bytes: 32 are set, 32 are copied (reaching 64), then the last 36 are copied.
            int index = Math.Min(size, buffer.Length);
            // Initialize with some array and first element
            while (copied < index)
            {
                buffer[copied++] = value;
            }
            // Do the rest
            index = buffer.Length;
            // Double the size on each iteration
            while (copied < index)
            {
                Buffer.BlockCopy(buffer, 0, buffer, copied, Math.Min(size, index - copied));
                copied += size;
                size *= 2;
            }
        }
    }
}
