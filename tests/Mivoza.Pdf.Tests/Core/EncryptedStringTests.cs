/*
 * Checks that a string written under an RC4 security handler is encrypted and reads back only
 * under the object number it was written with. Each test sets a fixed 16-byte document id (bytes 0
 * to 15) and computes the keys before writing. Read wraps the written bytes in an "N 0 obj ...
 * endobj" frame and lets a BookmarkSet parser holding the same handler decrypt them.
 */
using System.IO;
using System.Linq;
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Security;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class EncryptedStringTests
    {
        /// <summary>
        /// The parentheses and the backslash need escaping in a literal string, so the round trip
        /// tests escaping and encryption together.
        /// </summary>
        private const string Text = "Secret (1) \\ end";

        [Fact]
        public void WrittenStringIsReadBackWithTheKeyOfItsObject()
        {
            // The fixed id gives the same keys on every run.
            PdfRc4SecurityHandler handler = new PdfRc4SecurityHandler { DocumentId = Enumerable.Range(0, 16).Select(i => (byte)i).ToArray() };
            handler.ComputeKeys(null);

            MemoryStream output = new MemoryStream();
            // The writer carries the handler into Write, and 5 is the object number whose key
            // encrypts the bytes.
            new PdfCosString(Text).Write(new MenuItemConverter(1, output, handler, false), 5);
            byte[] written = output.ToArray();

            Assert.DoesNotContain("Secret", Encoding.ASCII.GetString(written));
            Assert.Equal(Text, Read(written, "5 0 obj ", handler));
            // The key depends on the object number, so the same bytes under another number do
            // not decrypt to the text.
            Assert.NotEqual(Text, Read(written, "6 0 obj ", handler));
        }

        [Fact]
        public void CopyOfABinaryStringIsWrittenWithItsBytes()
        {
            PdfRc4SecurityHandler handler = new PdfRc4SecurityHandler { DocumentId = Enumerable.Range(0, 16).Select(i => (byte)i).ToArray() };
            handler.ComputeKeys(null);
            // The string is built from bytes and then deep-copied, so the test checks that the
            // copy still writes those bytes.
            PdfCosObject copy = new PdfCosString(Encoding.ASCII.GetBytes(Text)).DeepCopy();

            MemoryStream output = new MemoryStream();
            copy.Write(new MenuItemConverter(1, output, handler, false), 5);

            Assert.Equal(Text, Read(output.ToArray(), "5 0 obj ", handler));
        }

        private static string Read(byte[] value, string header, PdfSecurityHandler handler)
        {
            PdfBlockStream input = new PdfBlockStream();
            byte[] start = Encoding.ASCII.GetBytes(header);
            byte[] end = Encoding.ASCII.GetBytes(" endobj");
            input.Write(start, 0, start.Length);
            input.Write(value, 0, value.Length);
            input.Write(end, 0, end.Length);
            input.Position = 0;

            BookmarkSet parser = new BookmarkSet(input);
            parser.SecurityHandler = handler;
            // The parser takes the object number from the header it reads. If the parsed object is
            // not a string, the "as" cast gives null and reading Value throws.
            return (parser.ParseIndirectObject(new byte[256]) as PdfCosString).Value;
        }
    }
}
