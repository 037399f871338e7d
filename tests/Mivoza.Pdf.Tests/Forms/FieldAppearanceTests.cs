using System;
using System.IO;
using System.Text;
using Mivoza.Pdf.Forms;
using Xunit;

namespace Mivoza.Pdf.Tests.Forms
{
    public class FieldAppearanceTests
    {
        // The push button caption is one text object: font and colour, the move to the baseline
        // start, then the string, all between BT and ET.
        [Fact]
        public void PushButtonCaptionIsPlacedInsideItsTextObject()
        {
            MemoryStream stream = new MemoryStream();

            PdfPushButtonWidget.WriteCaption(stream, "/F1 10 Tf 0 g", 12.5, 4, Encoding.ASCII.GetBytes("(OK)"));

            Assert.Equal("BT /F1 10 Tf 0 g\n12.5 4 Td (OK) Tj ET\n", Encoding.ASCII.GetString(stream.ToArray()));
        }

        // A field name is a dotted path of partial names: a missing name and an empty part are
        // refused, a path of non-empty parts is taken.
        [Theory]
        [InlineData("", typeof(ArgumentNullException))]
        [InlineData("a..b", typeof(ArgumentException))]
        public void FieldNamesWithoutAPartAreRefused(string name, Type exceptionType)
        {
            PdfField field = new PdfField("x");

            Assert.Throws(exceptionType, () => field.ListPath(name));
        }

        [Fact]
        public void DottedFieldNameIsTaken()
        {
            PdfField field = new PdfField("x");

            field.ListPath("order.total");
        }
    }
}
