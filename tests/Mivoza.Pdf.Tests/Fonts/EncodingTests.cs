/*
 * Tests the shared encoding tables (WinAnsi, MacRoman, Standard), the two-byte and identity
 * encodings, glyph-name lookup and PdfTextDecoder. Shared instances come from the Instance
 * properties and are what PdfEncoding.FromName returns for their names. Decoders are made without
 * their constructor, and the private _Encoding field is set through reflection, so no font
 * dictionary is needed.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core.Encodings;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Fonts
{
    public class EncodingTests
    {
        // Code-to-Unicode values from the encoding tables of the PDF specification (Annex D).
        [Theory]
        [InlineData(0x41, 'A')]
        [InlineData(0x80, '\u20AC')]
        [InlineData(0x92, '\u2019')]
        [InlineData(0x9F, '\u0178')]
        [InlineData(0xE9, '\u00E9')]
        public void WinAnsiDecodesCodes(int code, char expected)
        {
            Assert.Equal(expected.ToString(), PageService.Instance.Decode(new[] { (byte)code }));
        }

        [Fact]
        public void WinAnsiEncodesTypographicCharactersAndReplacesUnknownOnes()
        {
            // The euro sign maps to 0x80, the em dash to 0x97 and 'A' to 0x41, while a CJK
            // character missing from the table becomes '?'.
            Assert.Equal(new byte[] { 0x80, 0x97, 0x41, (byte)'?' }, PageService.Instance.Encode("\u20AC\u2014A\u4E2D"));
        }

        [Fact]
        public void WinAnsiRoundTripsEveryByte()
        {
            byte[] all = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                all[i] = (byte)i;
            }
            // Every byte, whether the table defines it or not, must decode to a character that
            // encodes back to the same byte.
            Assert.Equal(all, PageService.Instance.Encode(PageService.Instance.Decode(all)));
        }

        [Theory]
        [InlineData(0x80, "\u00C4")]
        [InlineData(0xDB, "\u00A4")]
        [InlineData(0xDE, "\uFB01")]
        public void MacRomanDecodesUpperHalf(int code, string expected)
        {
            // GetCharacters returns a char array, which is turned into a string for the
            // comparison.
            Assert.Equal(expected, new string(ActivatorInvoker.Instance.GetCharacters(code)));
        }

        [Theory]
        [InlineData(0x27, "\u2019")]
        [InlineData(0x60, "\u2018")]
        [InlineData(0xA4, "\u2044")]
        [InlineData(0xE1, "\u00C6")]
        [InlineData(0xFB, "\u00DF")]
        public void StandardEncodingDecodesCodes(int code, string expected)
        {
            Assert.Equal(expected, new string(SymbolCollection.Instance.GetCharacters(code)));
        }

        [Fact]
        public void StandardEncodingHasNoTextForUnusedCodes()
        {
            // A code with no text gives null, not an empty array, so a caller must check for null
            // before building a string.
            Assert.Null(SymbolCollection.Instance.GetCharacters(0x80));
            Assert.Null(SymbolCollection.Instance.GetCharacters(0xA0));
        }

        [Fact]
        public void DifferencesOverrideACopyAndKeepLigatures()
        {
            // A new PageService is separate from the shared table: setting codes on it leaves
            // Instance decoding 0x41 as "A". Code 0x42 maps to two characters, and 0x43 keeps its
            // table text "C". Encode finds ß under 0x41, so the reverse map follows the change.
            PageService encoding = new PageService();
            encoding.SetCodeText(0x41, "\u00DF");
            encoding.SetCodeText(0x42, "fi");
            Assert.Equal("\u00DFfiC", encoding.Decode(new byte[] { 0x41, 0x42, 0x43 }));
            Assert.Equal(new byte[] { 0x41 }, encoding.Encode("\u00DF"));
            Assert.Equal("A", PageService.Instance.Decode(new byte[] { 0x41 }));
        }

        [Fact]
        public void Ucs2EncodingWritesTwoBytesPerCharacter()
        {
            // Each character is written as two bytes, high byte first: é is 00 E9.
            byte[] bytes = DockingPaneTree.Instance.Encode("A\u00E9\u4E2D");
            Assert.Equal(new byte[] { 0x00, 0x41, 0x00, 0xE9, 0x4E, 0x2D }, bytes);
            Assert.Equal("A\u00E9\u4E2D", DockingPaneTree.Instance.Decode(bytes));
        }

        [Fact]
        public void IdentityEncodingHasTextOnlyWhereSet()
        {
            // Codes are read two bytes at a time: 0x0102 gives "x", and 0x0041, which has not been
            // set, gives no text, so no "A" appears.
            ConnectionContext encoding = new ConnectionContext();
            encoding.SetCodeText(0x0102, "x");
            Assert.Equal("x", encoding.Decode(new byte[] { 0x01, 0x02, 0x00, 0x41 }));
        }

        [Theory]
        [InlineData("abc \u00E9\u20AC", false)]
        [InlineData("\u4E2D", true)]
        [InlineData("\u0100", true)]
        public void TextNeedsUtf16OnlyOutsideWinAnsi(string text, bool expected)
        {
            // é and € are in WinAnsi, so the first text needs no UTF-16, while U+0100 lies outside
            // it.
            Assert.Equal(expected, PdfEncoding.RequiresUnicode(text));
        }

        [Fact]
        public void EncodingNamesSelectTheSharedTables()
        {
            Assert.Same(ActivatorInvoker.Instance, PdfEncoding.FromName("/MacRomanEncoding"));
            Assert.Same(SymbolCollection.Instance, PdfEncoding.FromName("/StandardEncoding"));
            Assert.Same(PageService.Instance, PdfEncoding.FromName("/WinAnsiEncoding"));
            // Identity-H is checked by type only, not as a shared instance.
            Assert.IsType<ConnectionContext>(PdfEncoding.FromName("/Identity-H"));
        }

        [Theory]
        [InlineData("Aring", '\u00C5')]
        [InlineData("fi", '\uFB01')]
        [InlineData("alpha", '\u03B1')]
        public void GlyphNamesGiveUnicode(string name, char expected)
        {
            Assert.Equal(expected, PdfAdobeGlyphList.UnicodeByGlyphName[name]);
        }

        // A name the glyph list lacks gives the code point it carries; a surrogate is no character.
        [Theory]
        [InlineData("uni20AC", "\u20AC")]
        [InlineData("u1F600", "\U0001F600")]
        [InlineData("uniD835", null)]
        [InlineData("g12", null)]
        public void GlyphNamesCarryingACodePointGiveIt(string name, string expected)
        {
            // "uni" is followed by four hex digits and "u" by up to six, so u1F600 gives a
            // surrogate pair. uniD835 names a lone surrogate and gives null, as does g12, which
            // carries no code point.
            Assert.Equal(expected, PdfTextDecoder.DecodeGlyphName(name));
        }

        // A caller's encoding found in PdfContentExtractor.Encodings, given to a decoder made
        // without its constructor, which reads the font dictionary.
        [Fact]
        public void DecoderTakesTheTextOfACallersEncoding()
        {
            PdfEncoding encoding = new PdfEncoding("/Custom");
            encoding.Add(0x41, "\u00DF");
            PdfTextDecoder decoder = (PdfTextDecoder)RuntimeHelpers.GetUninitializedObject(typeof(PdfTextDecoder));
            typeof(PdfTextDecoder).GetField("_Encoding", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(decoder, encoding);

            // 0x42 is not in the custom encoding, so its glyph gets empty text rather than a
            // letter.
            List<PdfTextGlyph> glyphs = decoder.DecodeGlyphs(new byte[] { 0x41, 0x42 });
            Assert.Equal("\u00DF", glyphs[0].Text);
            Assert.Equal("", glyphs[1].Text);
        }

        // A mixed one- and two-byte encoding whose string ends in a byte of 128 or more: the last
        // byte has no partner and is decoded alone.
        [Fact]
        public void MixedEncodingDecodesATrailingHighByteAlone()
        {
            PdfTextDecoder decoder = (PdfTextDecoder)RuntimeHelpers.GetUninitializedObject(typeof(PdfTextDecoder));
            typeof(PdfTextDecoder).GetField("_Encoding", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(decoder, new VectorToken());

            // 0x41 is read as one byte. 0x81 would begin a two-byte code, but it is the last byte,
            // so it becomes its own glyph with CharCode 0x81 and the count stays 2.
            List<PdfTextGlyph> glyphs = decoder.DecodeGlyphs(new byte[] { 0x41, 0x81 });
            Assert.Equal(2, glyphs.Count);
            Assert.Equal("A", glyphs[0].Text);
            Assert.Equal(0x81, glyphs[1].CharCode);
        }
    }
}
