using Mivoza.Pdf;
using Mivoza.Pdf.Imaging;
using Mivoza.Pdf.Imaging.Png;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Exceptions;

namespace Mivoza.Pdf.Imaging.Tiff
{
    /// <summary>
    /// Represents an error that occurs during decoding TIFF image.
    /// </summary>
	public class TiffDecodeException : PdfException
    {
        /// <summary>
        /// Creates TiffDecodeException instance.
        /// </summary>
        /// <param name="message">Message describing the error.</param> 
        public TiffDecodeException(string message)
            : base(message)
        {

        }
    }
}
