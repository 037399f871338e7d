/*
 * Tokenizes PDF and PostScript calculator syntax by peeking at one byte of a PdfStream to choose a
 * token kind and then consuming the token's bytes. ListResource is the entry point: it skips white
 * space and comments, hands strings, names and hex data to their readers, and otherwise gathers a
 * run of regular bytes that Classify sorts into integer, real, known keyword or other. Each reader
 * goes on consuming a token after the caller's buffer is full but stores nothing more, so a long
 * token comes back truncated, not split. The stream's position is the only state, and a call
 * normally leaves it just past the token it returned.
 */
using Mivoza.Pdf.Core;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Splits PDF (and PostScript calculator) syntax into tokens. Each call reads the next token
    /// into the caller's buffer and returns its length and kind: the bytes of numbers, keywords
    /// and delimiters as written, a name without its slash and with #XX escapes resolved, and a
    /// string as its decoded bytes. The end of the data returns -1.
    /// </summary>
    internal class AspectStack
    {
        private PdfStream stream;

        /// <summary>
        /// Initializes a tokenizer over a stream.
        /// </summary>
        /// <param name="stream">The stream to read from.</param>
        internal AspectStack(PdfStream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// True for the hexadecimal digits 0-9, A-F and a-f.
        /// </summary>
        internal static bool IsHexDigit(int character)
        {
            // Peek returns -1 at the end of the data, and -1 falls outside every range here, so it
            // counts as no hex digit.
            return (character >= '0' && character <= '9') || (character >= 'A' && character <= 'F') || (character >= 'a' && character <= 'f');
        }

        /// <summary>
        /// Returns the value of a hexadecimal digit; 0 for any other character.
        /// </summary>
        internal static int GetHexDigitValue(int character)
        {
            if (character >= '0' && character <= '9')
            {
                return character - '0';
            }
            if (character >= 'A' && character <= 'F')
            {
                return character - 'A' + 10;
            }
            if (character >= 'a' && character <= 'f')
            {
                return character - 'a' + 10;
            }
            // Each caller tests IsHexDigit first, so the 0 fallback is not reached from them; for
            // example 'c' gives 'c' - 'a' + 10 = 12.
            return 0;
        }

        /// <summary>
        /// Skips white space and comments, leaving the stream at the first byte of the next token.
        /// </summary>
        internal void SkipWhiteSpaceAndComments()
        {
            int current = stream.Peek();
            while (current != -1)
            {
                // The comment bytes are consumed, but the line-end byte is only peeked, so the
                // loop meets it again on its next pass.
                if (current == '%')
                {
                    // A comment runs to the end of its line.
                    while (current != -1 && current != 10 && current != 13)
                    {
                        stream.ReadByte();
                        current = stream.Peek();
                    }
                }
                else if (DirectoryDictionary.IsWhitespace(current))
                {
                    stream.ReadByte();
                    current = stream.Peek();
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the next token into buffer and returns its length, or -1 at the end of the data.
        /// A byte that starts no token is left unread and reported as keywordsID.
        /// </summary>
        internal int ListResource(byte[] buffer, out DatabaseQueue type)
        {
            SkipWhiteSpaceAndComments();
            int current = stream.Peek();
            if (current == -1)
            {
                // The end of the data is the only case that returns a negative length.
                type = DatabaseQueue.parentId;
                return -1;
            }

            switch (current)
            {
                case '[':
                    return ReadDelimiter(buffer, DatabaseQueue.firstLine, out type);
                case ']':
                    return ReadDelimiter(buffer, DatabaseQueue.firstId, out type);
                case '{':
                    return ReadDelimiter(buffer, DatabaseQueue.previousLock, out type);
                case '}':
                    return ReadDelimiter(buffer, DatabaseQueue.nodeToken, out type);
                case '(':
                    // The opening parenthesis is consumed here, which is why ReadLiteralString
                    // starts at depth 1.
                    stream.ReadByte();
                    type = DatabaseQueue.lineCollection;
                    return ReadLiteralString(buffer);
                case '/':
                    stream.ReadByte();
                    type = DatabaseQueue.rootFont;
                    return ReadName(buffer);
                case '<':
                    stream.ReadByte();
                    // A second '<' makes the dictionary opener "<<"; otherwise the '<' already
                    // read opens a hex string.
                    if (stream.Peek() == '<')
                    {
                        stream.ReadByte();
                        buffer[0] = (byte)'<';
                        buffer[1] = (byte)'<';
                        type = DatabaseQueue.parentLock;
                        return 2;
                    }
                    type = DatabaseQueue.lineCollection;
                    return ReadHexString(buffer);
                case '>':
                    stream.ReadByte();
                    if (stream.Peek() == '>')
                    {
                        stream.ReadByte();
                        buffer[0] = (byte)'>';
                        buffer[1] = (byte)'>';
                        type = DatabaseQueue.cancelPosition;
                        return 2;
                    }
                    // A lone '>' is no token, so the stream is stepped back onto it and a length
                    // of 0 is returned.
                    stream.Seek(-1, System.IO.SeekOrigin.Current);
                    type = DatabaseQueue.keywordsID;
                    return 0;
                case ')':
                    // The ')' is not consumed, so the stream stays on it.
                    type = DatabaseQueue.keywordsID;
                    return 0;
            }

            int length = 0;
            // A regular run stops at white space, a delimiter or '%', so "12%x" yields "12" and
            // leaves the comment for the next call.
            while (current != -1 && !DirectoryDictionary.IsWhitespace(current) && !DirectoryDictionary.IsDelimiter(current) && current != '%')
            {
                stream.ReadByte();
                // Bytes past the buffer's end are still consumed but dropped.
                if (length < buffer.Length)
                {
                    buffer[length++] = (byte)current;
                }
                current = stream.Peek();
            }
            type = Classify(buffer, length);
            return length;
        }

        private int ReadDelimiter(byte[] buffer, DatabaseQueue kind, out DatabaseQueue type)
        {
            // The caller's buffer needs room for at least one byte, and two for "<<" and ">>".
            buffer[0] = (byte)stream.ReadByte();
            type = kind;
            return 1;
        }

        /// <summary>
        /// Tells numbers from keywords: an optional sign, digits and at most one point make a
        /// number, an integer when it has no point.
        /// </summary>
        private static DatabaseQueue Classify(byte[] buffer, int length)
        {
            bool digits = false;
            bool point = false;
            // An empty run is never a number; "." passes the loop but has no digits, so it falls
            // through to the keyword check.
            bool number = length > 0;
            for (int i = 0; i < length && number; i++)
            {
                byte b = buffer[i];
                if (b >= '0' && b <= '9')
                {
                    digits = true;
                }
                else if (b == '.' && !point)
                {
                    point = true;
                }
                else if ((b == '+' || b == '-') && i == 0)
                {
                }
                else
                {
                    // A second point or a sign past the first byte ends the number test: "1.2.3"
                    // and "3-4" are classed as keywords, while "-3.5" is a real and "42" an
                    // integer.
                    number = false;
                }
            }
            if (number && digits)
            {
                return point ? DatabaseQueue.managerInstance : DatabaseQueue.optionsSet;
            }

            // The match is exact and case sensitive, so "True" is not a boolean.
            switch (System.Text.Encoding.ASCII.GetString(buffer, 0, length))
            {
                case "R":
                    return DatabaseQueue.timerCount;
                case "true":
                    return DatabaseQueue.handlerSet;
                case "false":
                    return DatabaseQueue.namesList;
                case "trailer":
                    return DatabaseQueue.previousManager;
                case "obj":
                    return DatabaseQueue.currentLine;
                case "endobj":
                    return DatabaseQueue.queryID;
                case "null":
                    return DatabaseQueue.optionsToken;
                case "stream":
                    return DatabaseQueue.variableMap;
                case "endstream":
                    return DatabaseQueue.node;
                case "xref":
                    return DatabaseQueue.logAvailable;
                case "startxref":
                    return DatabaseQueue.windowInstance;
            }
            // Every other word, such as the operators "BT" or "re", gets this kind.
            return DatabaseQueue.windowCount;
        }

        private int ReadName(byte[] buffer)
        {
            int length = 0;
            int current = stream.Peek();
            while (current != -1 && !DirectoryDictionary.IsWhitespace(current) && !DirectoryDictionary.IsDelimiter(current) && current != '%')
            {
                stream.ReadByte();
                // "#42" becomes 0x42, a single hex digit such as "#4" followed by a non-hex byte
                // becomes 4, and a '#' without a hex digit after it is stored as is.
                if (current == '#' && IsHexDigit(stream.Peek()))
                {
                    int high = GetHexDigitValue(stream.ReadByte());
                    current = IsHexDigit(stream.Peek()) ? (high << 4) | GetHexDigitValue(stream.ReadByte()) : high;
                }
                if (length < buffer.Length)
                {
                    buffer[length++] = (byte)current;
                }
                current = stream.Peek();
            }
            // A bare "/" returns length 0.
            return length;
        }

        private int ReadHexString(byte[] buffer)
        {
            int length = 0;
            int high = -1;
            int current;
            // The closing '>' is consumed; bytes that are not hex digits, white space included,
            // are skipped.
            while ((current = stream.ReadByte()) != -1 && current != '>')
            {
                if (!IsHexDigit(current))
                {
                    continue;
                }
                if (high < 0)
                {
                    high = GetHexDigitValue(current);
                }
                else
                {
                    if (length < buffer.Length)
                    {
                        buffer[length++] = (byte)((high << 4) | GetHexDigitValue(current));
                    }
                    high = -1;
                }
            }
            // An odd final digit counts as if followed by 0.
            if (high >= 0 && length < buffer.Length)
            {
                // For example "<901FA>" yields 0x90, 0x1F and 0xA0.
                buffer[length++] = (byte)(high << 4);
            }
            return length;
        }

        private int ReadLiteralString(byte[] buffer)
        {
            int length = 0;
            int depth = 1;
            int current;
            while ((current = stream.ReadByte()) != -1)
            {
                // Unescaped parentheses are kept in the string and only count depth, so "(a(b)c)"
                // yields "a(b)c".
                if (current == '(')
                {
                    depth++;
                }
                else if (current == ')')
                {
                    if (--depth == 0)
                    {
                        break;
                    }
                }
                else if (current == '\\')
                {
                    current = stream.ReadByte();
                    switch (current)
                    {
                        case 'n': current = 10; break;
                        case 'r': current = 13; break;
                        case 't': current = 9; break;
                        case 'b': current = 8; break;
                        case 'f': current = 12; break;
                        // A backslash before CR, CR LF or LF continues the line and stores
                        // nothing.
                        case 13:
                            // A backslash at the end of a line joins the lines.
                            if (stream.Peek() == 10)
                            {
                                stream.ReadByte();
                            }
                            continue;
                        case 10:
                            continue;
                        default:
                            if (current >= '0' && current <= '7')
                            {
                                int value = current - '0';
                                // Up to three octal digits are read, so "\0053" gives byte 5
                                // followed by '3'.
                                for (int i = 0; i < 2 && stream.Peek() >= '0' && stream.Peek() <= '7'; i++)
                                {
                                    value = (value << 3) + (stream.ReadByte() - '0');
                                }
                                // Three digits can exceed a byte: "\777" is 511, which is masked
                                // to 0xFF.
                                current = value & 0xFF;
                            }
                            break;
                    }
                    // A backslash at the very end of the data ends the string.
                    if (current == -1)
                    {
                        break;
                    }
                }
                else if (current == 13)
                {
                    // An end of line inside a string reads as a single line feed.
                    if (stream.Peek() == 10)
                    {
                        stream.ReadByte();
                    }
                    current = 10;
                }
                if (length < buffer.Length)
                {
                    buffer[length++] = (byte)current;
                }
            }
            // A string left open at the end of the data returns the bytes read so far.
            return length;
        }
    }
}
