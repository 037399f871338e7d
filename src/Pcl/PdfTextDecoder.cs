/*
 * Turns the bytes of a PDF text string into PdfTextGlyph objects, using an encoding chosen once
 * from a font dictionary when the decoder is built. LoadEncoding picks a named standard encoding,
 * a caller-supplied encoding with the same name, or a base encoding patched by a Differences
 * array. A ToUnicode stream replaces any of these with a DialogDictionary that is filled by
 * parsing the CMap. DecodeGlyphs then branches on the type of the chosen encoding to decide how
 * many bytes form each code, and looks up each code's text. The loaders share the _Encoding field:
 * each one writes it as a side effect, and later steps read what earlier steps left there.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Encodings;

namespace Mivoza.Pdf.Pcl
{
    internal class PdfTextDecoder
    {
        /// <summary>
        /// Written by LoadEncoding and its helpers during construction, then read by DecodeGlyphs.
        /// It is null when no encoding name matched, which sends decoding to the byte-as-character
        /// fallback.
        /// </summary>
        private PdfEncoding _Encoding;

        internal PdfTextDecoder(PdfCosDictionary Encoding, PdfEncodingCollection encodings)
        {
            // LoadEncoding has already set the field; this assignment stores the same value it
            // returns.
            _Encoding = LoadEncoding(Encoding, encodings);
        }

        /// <summary>
        /// Every branch fills only CharCode, CharCodeLength and Text; glyph corners keep their
        /// defaults.
        /// </summary>
        internal List<PdfTextGlyph> DecodeGlyphs(byte[] chars)
        {
            List<PdfTextGlyph> glyphs = new List<PdfTextGlyph>();

            // A caller's encoding (a plain PdfEncoding) is one byte a code, as the tables are.
            if (_Encoding is OutlineDesigner || (_Encoding != null && _Encoding.GetType() == typeof(PdfEncoding)))
            {
                for (int i = 0; i < chars.Length; i++)
                {
                    PdfTextGlyph glyph = new PdfTextGlyph();
                    glyph.CharCode = chars[i];
                    glyph.Text = new string(_Encoding.GetCharacters(chars[i]));
                    glyphs.Add(glyph);
                }
            }
            else if (_Encoding is VectorToken)
            {
                for (int i = 0; i < chars.Length; i++)
                {
                    PdfTextGlyph glyph = new PdfTextGlyph();
                    // Bytes below 128 are single codes. A higher byte joins the next byte into a
                    // two-byte code, except when it is the last byte. Example: 0x81 0x40 gives
                    // code 0x81 * 256 + 0x40 = 33088 with length 2.
                    if (chars[i] < 128 || i + 1 >= chars.Length)
                    {
                        glyph.CharCode = chars[i];
                        glyph.Text = new string(_Encoding.GetCharacters(chars[i]));
                    }
                    else
                    {
                        glyph.CharCode = (int)chars[i] * 256 + (int)chars[i + 1];
                        glyph.CharCodeLength = 2;
                        glyph.Text = new string(_Encoding.GetCharacters((int)chars[i] * 256 + (int)chars[i + 1]));
                        // Skips the second byte of the pair; the loop's own increment moves past
                        // the first.
                        i += 1;
                    }
                    glyphs.Add(glyph);
                }
            }
            else if (_Encoding is DialogDictionary)
            {
                DialogDictionary encoding = _Encoding as DialogDictionary;
                for (int i = 0; i < chars.Length;)
                {
                    PdfTextGlyph glyph = new PdfTextGlyph();
                    // The one-byte test runs first and the two-byte test can override it, so a
                    // pair the encoding accepts as two bytes wins. A byte that passes neither test
                    // leaves CharCode at its default 0, and the loop still advances by one byte.
                    if (encoding.IsOneByteCode(chars[i]))
                    {
                        glyph.CharCode = chars[i];
                    }
                    if (i + 1 < chars.Length)
                    {
                        int v = (int)chars[i] * 256 + (int)chars[i + 1];
                        if (encoding.IsTwoByteCode(v))
                        {
                            i += 1;
                            glyph.CharCode = v;
                            glyph.CharCodeLength = 2;
                        }
                    }
                    // GetCharacters may return null here; the glyph's Text then stays null.
                    char[] gcv = _Encoding.GetCharacters(glyph.CharCode);
                    if (gcv != null)
                    {
                        glyph.Text = new string(gcv);
                    }
                    glyphs.Add(glyph);
                    i += 1;
                }
            }
            else if (_Encoding is ConnectionContext || _Encoding is DockingPaneTree)
            {
                // Every code is two bytes, high byte first. The integer division drops an odd
                // trailing byte, so 5 bytes give 2 glyphs.
                for (int i = 0; i < (chars.Length / 2); i++)
                {
                    PdfTextGlyph glyph = new PdfTextGlyph();
                    glyph.CharCodeLength = 2;
                    glyph.CharCode = (int)chars[2 * i] * 256 + (int)chars[2 * i + 1];
                    glyph.Text = new string(_Encoding.GetCharacters(glyph.CharCode));
                    glyphs.Add(glyph);
                }
            }
            else
            {
                // With no recognized encoding, a null one included, each byte becomes the
                // character with the same numeric value.
                for (int i = 0; i < chars.Length; i++)
                {
                    PdfTextGlyph glyph = new PdfTextGlyph();
                    glyph.CharCode = chars[i];
                    glyph.Text = ((char)chars[i]).ToString();
                    glyphs.Add(glyph);
                }
            }
            return glyphs;
        }

        /// <summary>
        /// The Encoding parameter is the font dictionary, not an encoding object.
        /// </summary>
        private PdfEncoding LoadEncoding(PdfCosDictionary Encoding, PdfEncodingCollection encodings)
        {
            // The field is cleared first because LoadStandardEncoding assigns only on a match, and
            // the null check below relies on that to tell whether a standard name was found.
            _Encoding = null;

            if (Encoding[PdfNames.Encoding] != null)
            {
                PdfCosName serEncoding = Encoding[PdfNames.Encoding] as PdfCosName;
                if (serEncoding != null)
                {
                    LoadStandardEncoding(serEncoding, false);
                    if (_Encoding == null && encodings != null)
                    {
                        // Falls back to the first caller-supplied encoding whose Name equals the
                        // font's encoding name.
                        for (int i = 0; i < encodings.Count; i++)
                        {
                            if (serEncoding.Value == encodings[i].Name)
                            {
                                _Encoding = encodings[i];
                                break;
                            }
                        }
                    }
                }
                else
                {
                    PdfCosDictionary serEncoding2 = Encoding[PdfNames.Encoding] as PdfCosDictionary;
                    if (serEncoding2 != null)
                    {
                        LoadDifferencesEncoding(serEncoding2);
                    }
                }
            }
            else
            {
                // A font dictionary with no Encoding entry is decoded as WinAnsiEncoding.
                LoadStandardEncoding(PdfNames.WinAnsiEncoding, false);
            }

            PdfCosStream toUnicodeStream = Encoding[PdfNames.ToUnicode] as PdfCosStream;
            if (toUnicodeStream != null)
            {
                // A ToUnicode stream overrides any encoding chosen above. The field is replaced
                // with an empty DialogDictionary before parsing, which is what lets the CMap
                // parsers cast _Encoding to DialogDictionary.
                _Encoding = new DialogDictionary();
                ParseToUnicodeCMap(toUnicodeStream);
            }

            return _Encoding;
        }

        /// <summary>
        /// Sets _Encoding only when the name equals one of the looked-up strings, and leaves it
        /// untouched otherwise. In the matching branches other than the last, createNew gives a
        /// fresh instance instead of the shared Instance; the last branch always uses
        /// DockingPaneTree.Instance. LoadDifferencesEncoding passes true, so its SetCodeText calls
        /// go into a fresh instance in those branches.
        /// </summary>
        private void LoadStandardEncoding(PdfCosName serEncoding, bool createNew)
        {
            if (serEncoding.Value == XmlFileSite.SaveToolbox(33570) || serEncoding.Value == XmlFileSite.SaveToolbox(33605))
            {
                _Encoding = createNew ? new PageService() : PageService.Instance;
            }
            else if (serEncoding.Value == XmlFileSite.SaveToolbox(33638))
            {
                _Encoding = createNew ? new SymbolCollection() : SymbolCollection.Instance;
            }
            else if (serEncoding.Value == XmlFileSite.SaveToolbox(33669))
            {
                _Encoding = createNew ? new ActivatorInvoker() : ActivatorInvoker.Instance;
            }
            else if (serEncoding.Value == XmlFileSite.SaveToolbox(33704) || serEncoding.Value == XmlFileSite.SaveToolbox(33731) || serEncoding.Value == XmlFileSite.SaveToolbox(33758) || serEncoding.Value == XmlFileSite.SaveToolbox(33787) || serEncoding.Value == XmlFileSite.SaveToolbox(33816) || serEncoding.Value == XmlFileSite.SaveToolbox(33845) || serEncoding.Value == XmlFileSite.SaveToolbox(33874) || serEncoding.Value == XmlFileSite.SaveToolbox(33901))
            {
                _Encoding = DockingPaneTree.Instance;
            }
        }

        private void LoadDifferencesEncoding(PdfCosDictionary Encoding)
        {
            PdfCosName baseEncodingName = Encoding[PdfNames.BaseEncoding] as PdfCosName;

            // Without a BaseEncoding, the differences are laid over WinAnsiEncoding.
            if (baseEncodingName == null)
            {
                baseEncodingName = PdfNames.WinAnsiEncoding;
            }

            LoadStandardEncoding(baseEncodingName, true);

            PdfCosArray differences = Encoding[PdfNames.Differences] as PdfCosArray;
            // A number sets the current code, and each following name fills that code and then
            // advances it by one. Example: [65 /uni0042 /u0043] maps 65 to "B" and 66 to "C".
            if (differences != null)
            {
                int i = 0;
                for (int j = 0; j < differences.Length; j++)
                {
                    PdfCosName storyboardGlyph = differences[j] as PdfCosName;
                    if (storyboardGlyph != null)
                    {
                        // Substring(1) drops the leading slash from the name. A name that decodes
                        // to null still advances the code, so the names after it keep their
                        // positions.
                        string glyphText = DecodeGlyphName(storyboardGlyph.Value.Substring(1));
                        if (glyphText != null)
                        {
                            _Encoding.SetCodeText(i, glyphText);
                        }
                        i++;
                    }
                    else
                    {
                        PdfCosNumber number = differences[j] as PdfCosNumber;
                        if (number != null)
                        {
                            i = (int)number.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text of a glyph name (without its slash): the glyph list's character, else the
        /// code point that a uniXXXX or uXXXX[XX] name carries in hex; null for any other name.
        /// </summary>
        internal static string DecodeGlyphName(string glyphName)
        {
            char c;
            // The glyph list is checked first, so a listed name wins over any hex reading of it.
            if (PdfAdobeGlyphList.UnicodeByGlyphName.TryGetValue(glyphName, out c))
            {
                return c.ToString();
            }

            string hex = null;
            // A uni name must be exactly uni plus four characters; any other u name takes four to
            // six characters after the u. Example: u1F600 parses to 0x1F600 and returns a two-char
            // surrogate pair string.
            if (glyphName.Length == 7 && glyphName.StartsWith("uni", System.StringComparison.Ordinal))
            {
                hex = glyphName.Substring(3);
            }
            else if (glyphName.Length >= 5 && glyphName.Length <= 7 && glyphName[0] == 'u')
            {
                hex = glyphName.Substring(1);
            }

            int codePoint;
            // Values above 0x10FFFF and those in the surrogate range 0xD800 to 0xDFFF are rejected
            // because char.ConvertFromUtf32 throws on them. Non-hex characters make TryParse fail,
            // so null is returned.
            if (hex != null && int.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out codePoint) && codePoint <= 0x10FFFF && (codePoint < 0xD800 || codePoint > 0xDFFF))
            {
                return char.ConvertFromUtf32(codePoint);
            }
            return null;
        }

        /// <summary>
        /// Walks the ToUnicode CMap tokens and rewrites each lineCollection token into cache as
        /// text of the form &lt;HEX&gt;. After every two such strings, cache goes to ParseBfChar
        /// when nextTokenIsLiteralString is set; after three, it goes to ParseBfRange when
        /// nextTokenIsDictionaryKey is set. Example: the bytes 0x00 0x41 are written as
        /// &lt;0041&gt;.
        /// </summary>
        private void ParseToUnicodeCMap(PdfCosStream toUnicodeStream)
        {
            byte[] buffer = new byte[1024 * 16];
            byte[] cache = new byte[1024 * 16];
            int cachePosition = 0;
            byte[] hexChars = new byte[] 
            { 
                (byte)'0',(byte)'1',(byte)'2',(byte)'3',(byte)'4',(byte)'5',(byte)'6',(byte)'7',(byte)'8',(byte)'9',
                (byte)'A',(byte)'B',(byte)'C',(byte)'D',(byte)'E',(byte)'F'
            };
            // These flags are set and cleared by windowCount tokens whose decoded text equals one
            // of four looked-up strings. They decide which parser receives the collected strings.
            bool nextTokenIsDictionaryKey = false;
            bool nextTokenIsLiteralString = false;

            // The decoded stream is cast to PdfBlockStream for the tokenizer; a stream of any
            // other type arrives as null.
            PdfBlockStream stream = toUnicodeStream.DecodedStream as PdfBlockStream;
            bool blockStart = false;

            int resultLength = 0;
            int hitCount = 0;

            DatabaseQueue type;
            BookmarkSet tockenizer = new BookmarkSet(stream);

            while (!blockStart)
            {
                resultLength = tockenizer.Tokenizer.ListResource(buffer, out type);

                // A negative length ends the walk, as do node and parentId tokens.
                if (resultLength < 0)
                {
                    blockStart = true;
                    break;
                }

                switch (type)
                {
                    case DatabaseQueue.node:
                    case DatabaseQueue.parentId:
                    {
                        blockStart = true;
                        break;
                    }
                    case DatabaseQueue.firstLine:
                    {
                        // A firstLine token starts an entry that collects raw firstLine bytes and
                        // rendered hex strings, and drops every other token type, until a firstId,
                        // node or parentId token arrives. The do-while runs once for the firstLine
                        // token already read.
                        do
                        {
                            if (type == DatabaseQueue.firstLine)
                            {
                                cache = EnsureCacheCapacity(cache, cachePosition + resultLength);
                                System.Array.Copy(buffer, 0, cache, cachePosition, resultLength);
                                cachePosition += resultLength;
                            }
                            else
                            {
                                if (type == DatabaseQueue.lineCollection)
                                {
                                    cache = EnsureCacheCapacity(cache, cachePosition + resultLength * 2 + 2);
                                    cache[cachePosition++] = (byte)'<';
                                    for (int i = 0; i < resultLength; i++)
                                    {
                                        cache[cachePosition++] = hexChars[(buffer[i] & 0x000000F0) >> 4];
                                        cache[cachePosition++] = hexChars[buffer[i] & 0x0000000F];
                                    }
                                    cache[cachePosition++] = (byte)'>';
                                }
                            }

                            resultLength = tockenizer.Tokenizer.ListResource(buffer, out type);
                        }
                        while (type != DatabaseQueue.firstId && type != DatabaseQueue.node && type != DatabaseQueue.parentId);

                        // The closing firstId bytes are appended, and the whole entry goes to
                        // ParseBfRange when that flag is set; otherwise the entry is discarded. In
                        // both cases the string count and the cache restart.
                        if (type == DatabaseQueue.firstId)
                        {
                            cache = EnsureCacheCapacity(cache, cachePosition + resultLength);
                            System.Array.Copy(buffer, 0, cache, cachePosition, resultLength);
                            cachePosition += resultLength;
                            if (nextTokenIsDictionaryKey)
                            {
                                ParseBfRange(cache, cachePosition);
                            }
                            hitCount = 0;
                            cachePosition = 0;
                        }
                        else
                        {
                            // Ending on a node or parentId token instead of firstId stops the
                            // walk.
                            blockStart = true;
                        }
                        continue;
                    }
                    case DatabaseQueue.lineCollection:
                    {
                        // Reserves two hex digits per byte plus the two angle brackets.
                        cache = EnsureCacheCapacity(cache, cachePosition + resultLength * 2 + 2);
                        cache[cachePosition++] = (byte)'<';
                        for (int i = 0; i < resultLength; i++)
                        {
                            cache[cachePosition++] = hexChars[(buffer[i] & 0x000000F0) >> 4];
                            cache[cachePosition++] = hexChars[buffer[i] & 0x0000000F];
                        }
                        cache[cachePosition++] = (byte)'>';

                        hitCount++;
                        // When both flags are set, the pair goes to ParseBfChar at two strings.
                        // With neither flag set, the strings are dropped. With only
                        // nextTokenIsDictionaryKey set, collection carries on to a third string.
                        if (hitCount == 2)
                        {
                            if (nextTokenIsLiteralString)
                            {
                                ParseBfChar(cache, cachePosition);
                                hitCount = 0;
                                cachePosition = 0;
                            }
                            else
                            {
                                if (!nextTokenIsDictionaryKey)
                                {
                                    hitCount = 0;
                                    cachePosition = 0;
                                }
                            }
                        }

                        if (hitCount == 3)
                        {
                            if (nextTokenIsDictionaryKey)
                            {
                                ParseBfRange(cache, cachePosition);
                            }
                            hitCount = 0;
                            cachePosition = 0;
                        }
                        break;
                    }
                    case DatabaseQueue.windowCount:
                    {
                        // Operator bytes are decoded through the shared PageService instance
                        // before they are compared.
                        string operation = PageService.Instance.Decode(buffer, 0, resultLength);
                        if (operation == XmlFileSite.SaveToolbox(33928))
                        {
                            nextTokenIsLiteralString = true;
                        }
                        if (operation == XmlFileSite.SaveToolbox(33951))
                        {
                            nextTokenIsDictionaryKey = true;
                        }
                        if (operation == XmlFileSite.SaveToolbox(33976))
                        {
                            nextTokenIsLiteralString = false;
                        }
                        if (operation == XmlFileSite.SaveToolbox(33995))
                        {
                            nextTokenIsDictionaryKey = false;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Grows the buffer to at least double its length, copying the old contents so existing
        /// positions stay valid. Example: a length of 16384 with required 20000 gives 32768;
        /// required 40000 gives 40000.
        /// </summary>
        private static byte[] EnsureCacheCapacity(byte[] cache, int required)
        {
            if (required <= cache.Length)
            {
                return cache;
            }
            byte[] larger = new byte[System.Math.Max(cache.Length * 2, required)];
            System.Array.Copy(cache, 0, larger, 0, cache.Length);
            return larger;
        }

        /// <summary>
        /// Parses one entry of the form &lt;first&gt;&lt;last&gt;&lt;dest&gt; or
        /// &lt;first&gt;&lt;last&gt;[&lt;d1&gt;&lt;d2&gt;…] from the cache text. The first two hex
        /// strings outside brackets become the first and last codes, and codeLength holds their
        /// byte counts, which are the hex digit counts divided by two. Every later string, and
        /// every string inside brackets, becomes a destination, read as one UTF-16 char per four
        /// hex digits.
        /// </summary>
        private void ParseBfRange(byte[] data, int length)
        {
            int[] firstCode = new int[2];
            int[] codeLength = new int[2];
            int tempIndex = 0;
            List<List<char>> mvtemp = new List<List<char>>();
            List<char> vtemp = new List<char>();
            int tempChar = 0;
            int tempCount = 0;
            bool inHex = false;
            bool firstcoding = false;

            //decode scope
            for (int i = 0; i < length; i++)
            {
                if (data[i] == '<')
                {
                    inHex = true;
                }
                else if (data[i] == '>')
                {
                    inHex = false;
                    if (firstcoding)
                    {
                        mvtemp.Add(vtemp);
                        vtemp = new List<char>();
                    }
                    else if (tempIndex < 2)
                    {
                        codeLength[tempIndex] = tempCount / 2;
                        firstCode[tempIndex++] = tempChar;
                        if (tempIndex >= 2)
                        {
                            firstcoding = true;
                        }
                    }
                    tempChar = 0;
                    tempCount = 0;
                }
                else if (data[i] == '[')
                {
                    firstcoding = true;
                }
                else if (data[i] == ']')
                {
                    firstcoding = false;
                }
                else if (inHex)
                {
                    tempChar = (tempChar << 4) + AspectStack.GetHexDigitValue(data[i]);
                    tempCount++;
                    // Source codes keep accumulating all their digits, while destinations emit a
                    // char every four digits. Digits left over at the closing > are discarded, so
                    // <41> as a destination yields an empty list.
                    if (tempCount == 4)
                    {
                        if (firstcoding)
                        {
                            vtemp.Add((char)tempChar);
                            tempChar = 0;
                            tempCount = 0;
                        }
                    }
                }
            }


            //asign glphys to chars
            if (firstCode[0] < 0 || mvtemp.Count == 0)
            {
                // Nothing is mapped unless at least one destination was parsed.
                return;
            }
            // character codes are decoded as one or two bytes
            int lastCode = System.Math.Min(firstCode[1], 0xFFFF);

            // A single destination maps the range by adding each code's offset to the
            // destination's last char only; earlier chars of that destination are not kept.
            // Example: <0041><0043><0061> maps 0x41, 0x42 and 0x43 to a, b and c, each with length
            // 2.
            if (mvtemp.Count == 1)
            {
                List<char> m = mvtemp[0];
                if (m.Count == 0)
                {
                    return;
                }

                for (int i = firstCode[0]; i <= lastCode; i++)
                {
                    char c = (char)(m[m.Count - 1] + i - firstCode[0]);
                    string s = c.ToString();

                    // Every code in the range is given the byte length of the first code.
                    _Encoding.SetCodeText(i, s);
                    ((_Encoding as DialogDictionary)).SetCodeLength(i, codeLength[0]);
                }
            }
            else
            {
                List<char> m = null;
                // With several destinations, code first + k takes destination k, and codes past
                // the last destination stay unmapped. Example: <10><12>[<0041><0042>] maps 0x10 to
                // A and 0x11 to B only.
                lastCode = System.Math.Min(lastCode, firstCode[0] + mvtemp.Count - 1);
                for (int i = firstCode[0]; i <= lastCode; i++)
                {
                    m = mvtemp[i - firstCode[0]];

                    string s = new string(m.ToArray());
                    _Encoding.SetCodeText(i, s);
                    ((_Encoding as DialogDictionary)).SetCodeLength(i, codeLength[0]);
                }
            }
        }

        // maoping char code → unicode char
        private void ParseBfChar(byte[] data, int length)
        {
            // Parses one <code><dest> entry. The first hex string gives the code and its byte
            // count, and the later strings are destinations, read as one char per four hex digits.
            int[] firstCode = new int[1];
            int[] codeLength = new int[1];

            int tempIndex = 0;

            //caching unicode chars
            List<List<char>> mvtemp = new List<List<char>>();
            List<char> vtemp = new List<char>();

            int tempChar = 0;
            int tempCount = 0;

            //state variables
            bool inHex = false;
            bool firstcoding = false;

            //decode scope
            for (int i = 0; i < length; i++)
            {
                if (data[i] == '<')
                {
                    inHex = true;
                }
                else if (data[i] == '>')
                {
                    inHex = false;
                    if (firstcoding)
                    {
                        mvtemp.Add(vtemp);
                        vtemp = new List<char>();
                    }
                    else
                    {
                        // Only the first string reaches this branch, since firstcoding turns true
                        // right after it; later strings are treated as destinations.
                        codeLength[tempIndex] = tempCount / 2;
                        firstCode[tempIndex++] = tempChar;
                        if (tempIndex >= 1)
                        {
                            firstcoding = true;
                        }
                    }
                    tempChar = 0;
                    tempCount = 0;
                }
                else if (inHex)
                {
                    tempChar = (tempChar << 4) + AspectStack.GetHexDigitValue(data[i]);
                    tempCount++;
                    if (tempCount == 4)
                    {
                        if (firstcoding)
                        {
                            vtemp.Add((char)tempChar);
                            tempChar = 0;
                            tempCount = 0;
                        }

                    }
                }
            }

            //asign glphys to chars
            if (mvtemp.Count == 1)
            {
                // Reached only for an entry with exactly one destination. Example: <41><0061> maps
                // code 0x41, with length 1, to a.
                string s = new string(mvtemp[0].ToArray());
                _Encoding.SetCodeText(firstCode[0], s);
                ((_Encoding as DialogDictionary)).SetCodeLength(firstCode[0], codeLength[0]);
            }
        }
    }
}
