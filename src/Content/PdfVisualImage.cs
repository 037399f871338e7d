using System;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Filters;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Imaging;
using Mivoza.Pdf.Imaging.Png;
using Mivoza.Pdf.Imaging.Tiff;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents an image found on a page: its placement, its properties and, when extraction
    /// asked for it, its data.
    /// </summary>
    public class PdfVisualImage
    {
        #region Fields

        private PdfCosStream imageObject;
        private PdfPoint[] imageCorners;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfVisualImage class.
        /// </summary>
        internal PdfVisualImage()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the image in the page resources; null for an inline image.
        /// </summary>
        public string ImageID { get; internal set; }

        /// <summary>
        /// Gets the format of the data in ImageStream.
        /// </summary>
        public PdfVisualImageFormat ImageFormat { get; internal set; }

        /// <summary>
        /// Gets the image width in pixels.
        /// </summary>
        public int Width { get; internal set; }

        /// <summary>
        /// Gets the image height in pixels.
        /// </summary>
        public int Height { get; internal set; }

        /// <summary>
        /// Gets the number of bits of each colour component.
        /// </summary>
        public int BitsPerComponent { get; internal set; }

        /// <summary>
        /// Gets the image colour space; null for an image mask.
        /// </summary>
        public PdfColorSpace ColorSpace { get; internal set; }

        /// <summary>
        /// Gets the four corners of the image on the page, from the one that the image's own
        /// origin maps to, counterclockwise in image space.
        /// </summary>
        public PdfPoint[] ImageCorners
        {
            get
            {
                return this.imageCorners;
            }
            internal set
            {
                this.imageCorners = value;
            }
        }

        /// <summary>
        /// Gets the width of the image on the page: the distance from the first corner to the
        /// second, or 0 without corners.
        /// </summary>
        public double DisplayWidth
        {
            get
            {
                return this.imageCorners != null ? Distance(this.imageCorners[0], this.imageCorners[1]) : 0;
            }
        }

        /// <summary>
        /// Gets the height of the image on the page: the distance from the first corner to the
        /// fourth, or 0 without corners.
        /// </summary>
        public double DisplayHeight
        {
            get
            {
                return this.imageCorners != null ? Distance(this.imageCorners[0], this.imageCorners[3]) : 0;
            }
        }

        /// <summary>
        /// Gets the horizontal resolution on the page, in pixels per inch.
        /// </summary>
        public double DpiX { get; internal set; }

        /// <summary>
        /// Gets the vertical resolution on the page, in pixels per inch.
        /// </summary>
        public double DpiY { get; internal set; }

        /// <summary>
        /// Gets a value that tells whether the image is a stencil mask.
        /// </summary>
        public bool IsImageMask { get; internal set; }

        /// <summary>
        /// Gets the decoded mask or soft mask of the image, if any.
        /// </summary>
        public PdfVisualImage Mask { get; internal set; }

        /// <summary>
        /// Gets the colour key mask ranges, a minimum and a maximum for each component, if any.
        /// </summary>
        public int[] ChromaKeyMask { get; internal set; }

        /// <summary>
        /// Gets the image data: decoded samples for a raw image, the embedded data for a JPEG or
        /// JPEG 2000 image; null when the data was not extracted.
        /// </summary>
        public PdfBlockStream ImageStream { get; internal set; }

        #endregion

        #region Internal Properties

        /// <summary>
        /// The image XObject the image was decoded from.
        /// </summary>
        internal PdfCosStream ImageObject
        {
            get
            {
                return this.imageObject;
            }
            set
            {
                this.imageObject = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Saves the image data to a stream. Native writes the data as it is held, Raw the decoded
        /// samples, Png and Tiff encode the decoded samples in that file format.
        /// </summary>
        /// <param name="stream">Output stream.</param>
        /// <param name="format">Output format.</param>
        public void Save(Stream stream, PdfVisualImageSaveFormat format)
        {
            PdfBlockStream data = this.ImageStream;
            PdfColorSpace colorSpace = this.ColorSpace;
            int bits = this.IsImageMask ? 1 : this.BitsPerComponent;
            if (format != PdfVisualImageSaveFormat.Native && this.ImageFormat != PdfVisualImageFormat.Raw && this.imageObject != null)
            {
                PdfVisualImage decoded = PdfImageDecoder.Decode(this.imageObject, true, false);
                data = decoded.ImageStream;
                colorSpace = decoded.ColorSpace;
                bits = decoded.BitsPerComponent;
            }
            if (data == null)
            {
                return;
            }
            data.Position = 0;
            int components = this.ComponentCount(colorSpace, data, bits);
            // An indexed image over RGB keeps its indices and carries its colour table as the
            // palette of the file.
            PdfIndexedColorSpace indexed = colorSpace as PdfIndexedColorSpace;
            byte[] palette = indexed != null && indexed.BaseColorSpace != null && indexed.BaseColorSpace.Type == PdfColorSpaceType.Rgb ? indexed.ColorTable : null;
            if (format == PdfVisualImageSaveFormat.Png)
            {
                PdfColorSpaceType type = components == 1 ? PdfColorSpaceType.Gray : PdfColorSpaceType.Rgb;
                if (components == 4 && bits == 8)
                {
                    // PNG holds no CMYK, so the samples are turned into RGB.
                    data = CmykToRgb(data);
                }
                if (this.IsImageMask)
                {
                    // A stencil mask holds 1 for the pixels it paints, black, where grey 1 is white.
                    data = Inverted(data);
                }
                PngEncoder encoder = new PngEncoder(this.Width, this.Height, data);
                encoder.BitsPerComponent = bits;
                encoder.ColorSpaceType = type;
                encoder.Palette = palette;
                encoder.Encode(stream);
            }
            else if (format == PdfVisualImageSaveFormat.Tiff)
            {
                PdfStream samples = data;
                TiffEncoder encoder = new TiffEncoder(this.Width, this.Height, samples);
                encoder.BitsPerComponent = bits;
                int dpiX = (int)(this.DpiX + 0.5);
                int dpiY = (int)(this.DpiY + 0.5);
                // A resolution of 0 is not known: the encoder's own then stays.
                if (dpiX > 0 && dpiY > 0)
                {
                    encoder.DpiX = dpiX;
                    encoder.DpiY = dpiY;
                }
                if (palette != null)
                {
                    encoder.Palette = palette;
                    encoder.PhotometricInterpretation = 3;
                }
                else if (components == 4)
                {
                    encoder.PhotometricInterpretation = 5;
                }
                else if (components == 3)
                {
                    encoder.PhotometricInterpretation = 2;
                }
                else if (bits == 1)
                {
                    // TiffEncoder marks one-bit data as Group 4 coded. Grey samples hold 0 for
                    // black, the encoder codes 1 as black, so they are inverted first, while a
                    // stencil mask's 1 for the pixels it paints stays; the file says white is zero.
                    encoder.Input = new CcittEncoder(this.Width, this.Height, this.IsImageMask ? data : Inverted(data)).Encode();
                    encoder.PhotometricInterpretation = 0;
                }
                else
                {
                    encoder.PhotometricInterpretation = 1;
                }
                encoder.Encode(stream);
            }
            else
            {
                data.WriteTo(stream);
            }
            data.Position = 0;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Clears every sample of the image to 0.
        /// </summary>
        internal void ClearImage()
        {
            this.ClearRectangle(0, 0, this.Width - 1, this.Height - 1);
        }

        /// <summary>
        /// Clears to 0 the samples of the pixels from left to right on the rows from top to
        /// bottom, the bounds included.
        /// </summary>
        internal void ClearRectangle(int left, int top, int right, int bottom)
        {
            for (int y = top; y <= bottom; y++)
            {
                this.ClearRowSpan(left, right, y);
            }
        }

        /// <summary>
        /// Clears to 0 the samples of the pixels from x1 to x2 on row y, both included. A
        /// negative x2 means the span holds x1 alone; the ends may come in either order.
        /// </summary>
        internal void ClearRowSpan(int x1, int x2, int y)
        {
            if (this.ImageStream == null || y < 0 || y >= this.Height)
            {
                return;
            }
            if (x2 < 0)
            {
                x2 = x1;
            }
            if (x1 > x2)
            {
                int t = x1;
                x1 = x2;
                x2 = t;
            }
            x1 = Math.Max(x1, 0);
            x2 = Math.Min(x2, this.Width - 1);
            int components = this.ColorSpace != null && !this.IsImageMask ? this.ColorSpace.ColorComponentCount : 1;
            int bitsPerPixel = components * (this.IsImageMask ? 1 : this.BitsPerComponent);
            int stride = (this.Width * bitsPerPixel + 7) / 8;
            byte[] row = new byte[stride];
            long position = this.ImageStream.Position;
            this.ImageStream.Position = (long)y * stride;
            int read = this.ImageStream.Read(row, 0, stride);
            for (long bit = (long)x1 * bitsPerPixel; bit < (long)(x2 + 1) * bitsPerPixel; bit++)
            {
                row[bit >> 3] &= (byte)~(0x80 >> (int)(bit & 7));
            }
            this.ImageStream.Position = (long)y * stride;
            this.ImageStream.Write(row, 0, read);
            this.ImageStream.Position = position;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The number of colour components of each pixel: 1 for a stencil mask, else the colour
        /// space's, else as many as the data holds for the image's size.
        /// </summary>
        private int ComponentCount(PdfColorSpace colorSpace, PdfBlockStream data, int bits)
        {
            if (this.IsImageMask)
            {
                return 1;
            }
            if (colorSpace != null)
            {
                return colorSpace.ColorComponentCount;
            }
            long planeLength = (long)this.Height * ((this.Width * bits + 7) / 8);
            return planeLength > 0 ? Math.Max((int)(data.Length / planeLength), 1) : 1;
        }

        /// <summary>
        /// A copy of the data with every bit inverted; the data is read from its position to its
        /// end and then rewound.
        /// </summary>
        private static PdfBlockStream Inverted(PdfBlockStream data)
        {
            PdfBlockStream inverted = new PdfBlockStream();
            int value;
            while ((value = data.ReadByte()) >= 0)
            {
                inverted.WriteByte((byte)~value);
            }
            data.Position = 0;
            inverted.Position = 0;
            return inverted;
        }

        /// <summary>
        /// Turns 8-bit CMYK samples into 8-bit RGB samples, each pixel as DeviceCMYK converts it.
        /// </summary>
        private static PdfBlockStream CmykToRgb(PdfBlockStream cmyk)
        {
            PdfBlockStream rgb = new PdfBlockStream();
            PdfCmykColorSpace colorSpace = new PdfCmykColorSpace();
            byte[] pixel = new byte[4];
            double[] components = new double[4];
            byte[] color = new byte[3];
            while (cmyk.Read(pixel, 0, 4) == 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    components[i] = pixel[i] / 255.0;
                }
                colorSpace.ConvertToRgb(components, 0, color, 0);
                rgb.Write(color, 0, 3);
            }
            rgb.Position = 0;
            return rgb;
        }

        private static double Distance(PdfPoint a, PdfPoint b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        #endregion
    }
}
