/*
 * Base for image encoders that carries pixel width, height, bits per component and the input
 * stream, all settable, for an override of Encode that writes to an output stream.
 */
using System.IO;
using System.ComponentModel;
using Mivoza.Pdf;
using Mivoza.Pdf.Core;

namespace Mivoza.Pdf.Imaging
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ImageEncoder
    {
        protected int width;
        protected int height;
        /// <summary>
        /// Not set by the constructor, so it stays 0 until BitsPerComponent is assigned.
        /// </summary>
        protected int bitsPerComponent;
        protected PdfStream input;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ImageEncoder(int width, int height, PdfStream input)
        {
            this.width = width;
            this.height = height;
            this.input = input;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public int BitsPerComponent
        {
            get { return bitsPerComponent; }
            set { bitsPerComponent = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public PdfStream Input
        {
            get { return input; }
            set { input = value; }
        }

        /// <summary>
        /// The base version writes nothing to the output stream.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void Encode(Stream outputStream)
        {

        }
    }
}
