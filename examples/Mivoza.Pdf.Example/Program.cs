using System;
using System.IO;
using Mivoza.Pdf;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Example
{
    /// <summary>
    /// Creates a one-page document with a line, a string in a standard font and a QR barcode,
    /// and saves it to the path given on the command line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Mivoza.Pdf.Example <output.pdf>");
                return 1;
            }

            PdfFixedDocument document = new PdfFixedDocument();
            PdfPage page = document.Pages.Add();

            PdfPen pen = new PdfPen(PdfRgbColor.Black, 1);
            page.Graphics.DrawLine(pen, 50, 50, 400, 50);

            PdfStandardFont font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 16);
            PdfBrush brush = new PdfBrush(PdfRgbColor.Black);
            page.Graphics.DrawString("Hello from Mivoza.Pdf", font, brush, 50, 80);

            PdfQrBarcode barcode = new PdfQrBarcode();
            barcode.Data = "https://example.com/mivoza-pdf";
            page.Graphics.DrawBarcode(barcode, 50, 120);

            using (FileStream output = File.Create(args[0]))
            {
                document.Save(output);
            }

            return 0;
        }
    }
}
