/*
 * Tests the AspectStack tokenizer. Each ListResource call copies the next token's bytes into the
 * caller's buffer, returns their length (negative once input runs out) and reports the token's
 * kind through a DatabaseQueue out value. StreamOf and Next wrap that loop for the tests: StreamOf
 * makes a rewound stream from text, and Next turns each token into ASCII text, or null at the end.
 * The facts check how escapes are decoded, where the stream is left after the stream keyword and
 * after a stray delimiter, and that name bytes survive a WinAnsi round trip.
 */
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class AspectStackTests
    {
        private static PdfBlockStream StreamOf(string text)
        {
            PdfBlockStream stream = new PdfBlockStream();
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            // Write leaves the position at the end, so without this rewind the lexer would report
            // end of input on its first call.
            stream.Position = 0;
            return stream;
        }

        private static string Next(AspectStack lexer, byte[] buffer, out DatabaseQueue type)
        {
            int length = lexer.ListResource(buffer, out type);
            // A negative length marks end of input, and turning it into null lets a test check
            // that case with Assert.Null.
            return length < 0 ? null : Encoding.ASCII.GetString(buffer, 0, length);
        }

        [Fact]
        public void SplitsAnObjectIntoItsTokens()
        {
            // One line covers a comment after obj, a #20 escape in a name, backslash escapes in a
            // literal string, a hex string with inner spaces, and an array holding a real, a
            // negative integer, a reference and keywords.
            AspectStack lexer = new AspectStack(StreamOf("12 0 obj % note\n<</K#20x (a\\)b\\101) <48 6 5>[1.5 -2 3 0 R true null]>>\nendobj"));
            byte[] buffer = new byte[64];
            DatabaseQueue type;

            // The comment "% note" yields no token of its own, since "obj" is followed directly by
            // "<<".
            Assert.Equal("12", Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.optionsSet, type);
            Assert.Equal("0", Next(lexer, buffer, out type));
            Assert.Equal("obj", Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.currentLine, type);
            Assert.Equal("<<", Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.parentLock, type);
            // The name comes back without its slash, and #20 has become a space.
            Assert.Equal("K x", Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.rootFont, type);
            // Escaped parenthesis and octal 101 ('A') are decoded.
            Assert.Equal("a)bA", Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.lineCollection, type);
            // White space inside hex strings is ignored: 48 65 is "He".
            Assert.Equal("He", Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.lineCollection, type);
            Assert.Equal("[", Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.firstLine, type);
            // The real "1.5" gets a different kind from the integers "12" and "-2", which share
            // one.
            Assert.Equal("1.5", Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.managerInstance, type);
            Assert.Equal("-2", Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.optionsSet, type);
            // These two calls read the "3" and "0" of the reference "3 0 R".
            Next(lexer, buffer, out type);
            Next(lexer, buffer, out type);
            Assert.Equal("R", Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.timerCount, type);
            // The calls from here on read true, null, ], >> and endobj in turn, and the asserts
            // give each of these five tokens a differently named kind.
            Next(lexer, buffer, out type);
            Assert.Equal(DatabaseQueue.handlerSet, type);
            Next(lexer, buffer, out type);
            Assert.Equal(DatabaseQueue.optionsToken, type);
            Next(lexer, buffer, out type);
            Assert.Equal(DatabaseQueue.firstId, type);
            Next(lexer, buffer, out type);
            Assert.Equal(DatabaseQueue.cancelPosition, type);
            Next(lexer, buffer, out type);
            Assert.Equal(DatabaseQueue.queryID, type);
            // After endobj the input is exhausted: the length is negative and the kind is
            // parentId.
            Assert.Null(Next(lexer, buffer, out type));
            Assert.Equal(DatabaseQueue.parentId, type);
        }

        [Fact]
        public void StreamKeywordLeavesTheLineEndUnread()
        {
            PdfBlockStream stream = StreamOf("stream\r\nDATA");
            AspectStack lexer = new AspectStack(stream);
            DatabaseQueue type;

            // Position 6 is just past "stream", so the CR LF at offsets 6 and 7 still comes before
            // DATA.
            lexer.ListResource(new byte[16], out type);

            Assert.Equal(DatabaseQueue.variableMap, type);
            Assert.Equal(6, stream.Position);
        }

        [Fact]
        public void StrayClosingDelimiterIsReportedAndNotConsumed()
        {
            PdfBlockStream stream = StreamOf(") x");
            DatabaseQueue type;

            // The ')' is reported with length 0 and left unread, so a caller that loops on
            // ListResource meets the same byte again unless it handles keywordsID.
            int length = new AspectStack(stream).ListResource(new byte[16], out type);

            Assert.Equal(0, length);
            Assert.Equal(DatabaseQueue.keywordsID, type);
            Assert.Equal(0, stream.Position);
        }

        // A name is read as bytes decoded through WinAnsi; writing it back gives the same bytes,
        // so 0x80-0x9F (Shift-JIS font names) survive a load and save.
        [Fact]
        public void NameBytesSurviveReadAndWrite()
        {
            byte[] buffer = new byte[16];
            DatabaseQueue type;
            // The #xx escapes arrive in the buffer as raw bytes; EscapeName must turn the decoded
            // text back into the same escapes.
            int length = new AspectStack(StreamOf("/#82l#82r#E9")).ListResource(buffer, out type);

            string name = PageService.Instance.Decode(buffer, 0, length);

            Assert.Equal("#82l#82r#E9", DirectoryDictionary.EscapeName(name));
        }
    }
}
