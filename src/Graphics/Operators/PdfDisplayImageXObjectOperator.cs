/*
 * Draws an image XObject by name and can decode its pixel data on demand. WriteTo emits the name.
 * The image stream is supplied only by the internal constructor, and the Image getter decodes it
 * once through PdfImageDecoder.DecodeWithoutMask and caches the result.
 */
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Imaging;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Pcl;
using System.IO;
using System;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the "Do" operator.
    /// </summary>
    public class PdfDisplayImageXObjectOperator : PdfContentStreamOperator
    {
        #region fields
        /// <summary>
        /// Set only by the internal constructor; the public constructors leave it null and no
        /// property changes it.
        /// </summary>
        private PdfCosStream imageData;
        private PdfCosName imageID;
        /// <summary>
        /// Decoded once and reused; a later change to ImageID does not affect it.
        /// </summary>
        private PdfVisualImage image;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of Do operator.
        /// </summary>
        public PdfDisplayImageXObjectOperator()
            : base(PdfContentStreamOperatorType.DisplayXObject)
        {

        }
        /// <summary>
        /// Initializes new instance of Do operator with the specified image ID.
        /// </summary>
        /// <param name="imageID">Image ID.</param>
        public PdfDisplayImageXObjectOperator(PdfCosName imageID)
            : this(imageID, null)
        {

        }
        /// <summary>
        /// Lets code that already holds the image stream pair it with its name, so Image can decode
        /// it without any lookup.
        /// </summary>
        internal PdfDisplayImageXObjectOperator(PdfCosName imageID, PdfCosStream imageData)
            : base(PdfContentStreamOperatorType.DisplayXObject)
        {
            this.imageID = imageID;
            this.imageData = imageData;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets image ID.
        /// </summary>
        public PdfCosName ImageID
        {
            get
            {
                return imageID;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                imageID = value;
            }
        }
        /// <summary>
        /// Gets image.
        /// </summary>
        public PdfVisualImage Image
        {
            get
            {

                // A null decode result is not cached, so the decoder runs again on the next read.
                if (image == null)
                {
                    image = PdfImageDecoder.DecodeWithoutMask(imageData, false);
                }
                return image;
            }
        }
        #endregion
        #region methods
        internal override void WriteTo(Stream stream)
        {
            // A null ID suppresses all output, including the operator keyword.
            if ((object)imageID != null)
            {
                TreeNodeSerializer.WriteString(stream, imageID.Value);

                stream.WriteByte((byte)32);

                base.WriteTo(stream);
            }
        }
        #endregion
    }
}
