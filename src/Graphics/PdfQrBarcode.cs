/*
 * Encodes the barcode content as a QR symbol and draws it as filled squares. GetActualHeight,
 * GetActualWidth and Render each encode the content afresh through the shared generator, store the
 * result in the segments field, then scale the symbol's module count by xDimension. Raw binaryData
 * takes precedence over the text in Data. UTF-8 text is sent as bytes with a byte-order mark in
 * front, and other character sets go through text encoding.
 */
using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfQrBarcode : Pdf2DBarcode
    {
        private QrCodeGenerator generator;
        private QrSegment segments;
        private PdfQrBarcodeErrorCorrectionLevel errorCorrectionLevel;
        private PdfQrBarcodeCharacterSet characterSet;
		/// <summary>
		/// Starts with error correction level L and ISO-8859-1 text; the generator created here is
		/// reused for every encoding.
		/// </summary>
		public PdfQrBarcode()
        {
            errorCorrectionLevel = PdfQrBarcodeErrorCorrectionLevel.L;
            characterSet = PdfQrBarcodeCharacterSet.ISO88591;
            data = XmlFileSite.SaveToolbox(13304);
            generator = new QrCodeGenerator();
		}

        public PdfQrBarcodeErrorCorrectionLevel ErrorCorrectionLevel
        {
            get { return errorCorrectionLevel; }
            set { errorCorrectionLevel = value; }
        }

        public PdfQrBarcodeCharacterSet CharacterSet
        {
            get { return characterSet; }
            set { characterSet = value; }
        }

        protected override double GetActualHeight()
        {
            if (binaryData != null)
            {
                segments = generator.EncodeBinary(binaryData, errorCorrectionLevel);
            }
            else if (characterSet == PdfQrBarcodeCharacterSet.UTF8)
            {
                // UTF-8 text goes to the binary encoder with the UTF-8 preamble (EF BB BF) in
                // front, so "A" becomes 4 bytes: the 3 preamble bytes followed by 0x41.
                byte[] data = System.Text.Encoding.UTF8.GetBytes(Data);
                byte[] preamble = System.Text.Encoding.UTF8.GetPreamble();
                byte[] encodedData = new byte[preamble.Length + data.Length];
                Array.Copy(preamble, encodedData, preamble.Length);
                Array.Copy(data, 0, encodedData, preamble.Length, data.Length);
                segments = generator.EncodeBinary(encodedData, errorCorrectionLevel);
            }
            else
            {
                segments = generator.EncodeText(Data, errorCorrectionLevel, characterSet);
            }
            // Height is the number of module rows times xDimension, for example 21 rows at
            // xDimension 2 give 42.
            return this.xDimension * segments.GetHeight();
        }

		protected override double GetActualWidth()
        {
            if (binaryData != null)
            {
                segments = generator.EncodeBinary(binaryData, errorCorrectionLevel);
            }
            else if (characterSet == PdfQrBarcodeCharacterSet.UTF8)
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(Data);
                byte[] preamble = System.Text.Encoding.UTF8.GetPreamble();
                byte[] encodedData = new byte[preamble.Length + data.Length];
                Array.Copy(preamble, encodedData, preamble.Length);
                Array.Copy(data, 0, encodedData, preamble.Length, data.Length);
                segments = generator.EncodeBinary(encodedData, errorCorrectionLevel);
            }
            else
            {
                segments = generator.EncodeText(Data, errorCorrectionLevel, characterSet);
            }
            // Width comes from the module columns in the same way, and uses the same encoding
            // branches as Render so the reported size matches what is drawn.
            return this.xDimension * segments.GetWidth();
        }

		protected internal override void Render()
        {
            if (binaryData != null)
            {
                segments = generator.EncodeBinary(binaryData, errorCorrectionLevel);
            }
            else if (characterSet == PdfQrBarcodeCharacterSet.UTF8)
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(Data);
                byte[] preamble = System.Text.Encoding.UTF8.GetPreamble();
                byte[] encodedData = new byte[preamble.Length + data.Length];
                Array.Copy(preamble, encodedData, preamble.Length);
                Array.Copy(data, 0, encodedData, preamble.Length, data.Length);
                segments = generator.EncodeBinary(encodedData, errorCorrectionLevel);
            }
            else
            {
                segments = generator.EncodeText(Data, errorCorrectionLevel, characterSet);
            }
            // Each inner array is one row of modules, indexed by column.
            sbyte[][] matrix = segments.GetModuleArray();

            // The background is painted first over the whole symbol, starting at the top-left
            // corner (left, managerInstance), so the modules drawn afterwards stay visible on top
            // of it.
            if (backgroundColor != null)
            {
                optionsSet.FillRectangle(left, managerInstance, segments.GetWidth() * xDimension, segments.GetHeight() * xDimension, backgroundColor);
            }

            for (int row = 0; row < matrix.Length; ++row)
            {
                for (int column = 0; column < matrix[row].Length; ++column)
                {
                    // Only modules equal to 0 are drawn, each as an xDimension-sized square offset
                    // by its column and row; modules with any other value are left unpainted.
                    if (matrix[row][column] == 0)
                        optionsSet.FillRectangle(left + column * xDimension, managerInstance + row * xDimension, xDimension, xDimension, barColor);
                }
            }
        }
	}
}
