using Mivoza.Pdf.Graphics;
using QRCoder;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Encodes the data of a QR barcode into its module matrix through the QRCoder package, which
    /// picks the smallest version that holds the data at the error correction level.
    /// </summary>
    internal class QrCodeGenerator
    {
        /// <summary>
        /// Encodes text. QRCoder writes digits and the alphanumeric set in their compact modes and
        /// other text in byte mode, as ISO-8859-1 when every character fits it and as UTF-8
        /// otherwise; it has no designator for the other character sets, which take the same path.
        /// </summary>
        /// <param name="text">The text to encode.</param>
        /// <param name="level">The error correction level.</param>
        /// <param name="characterSet">The character set of the text.</param>
        /// <returns>The encoded symbol.</returns>
        internal QrSegment EncodeText(string text, PdfQrBarcodeErrorCorrectionLevel level, PdfQrBarcodeCharacterSet characterSet)
        {
            return new QrSegment(QRCodeGenerator.GenerateQrCode(text, GetLevel(level)));
        }

        /// <summary>
        /// Encodes bytes in byte mode.
        /// </summary>
        /// <param name="data">The bytes to encode.</param>
        /// <param name="level">The error correction level.</param>
        /// <returns>The encoded symbol.</returns>
        internal QrSegment EncodeBinary(byte[] data, PdfQrBarcodeErrorCorrectionLevel level)
        {
            return new QrSegment(QRCodeGenerator.GenerateQrCode(data, GetLevel(level)));
        }

        private static QRCodeGenerator.ECCLevel GetLevel(PdfQrBarcodeErrorCorrectionLevel level)
        {
            switch (level)
            {
                case PdfQrBarcodeErrorCorrectionLevel.M:
                    return QRCodeGenerator.ECCLevel.M;
                case PdfQrBarcodeErrorCorrectionLevel.Q:
                    return QRCodeGenerator.ECCLevel.Q;
                case PdfQrBarcodeErrorCorrectionLevel.H:
                    return QRCodeGenerator.ECCLevel.H;
                default:
                    return QRCodeGenerator.ECCLevel.L;
            }
        }
    }
}
