namespace Mivoza.Pdf.Graphics.FormattedContent
{
    /// <summary>
    /// A block of formatted content that holds an image of a given size. It never merges with a
    /// text block.
    /// </summary>
    public class PdfFormattedImageBlock : PdfFormattedBlock
    {
        private PdfImage image;
        private double width;
        private double height;

        /// <summary>
        /// Initializes a new instance of the PdfFormattedImageBlock class.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="width">The width the image takes on its line.</param>
        /// <param name="height">The height the image takes on its line.</param>
        public PdfFormattedImageBlock(PdfImage image, double width, double height)
        {
            this.image = image;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        public PdfImage Image
        {
            get
            {
                return this.image;
            }
        }

        /// <summary>
        /// The image is as high as it was given.
        /// </summary>
        internal override double MinimalHeight
        {
            get
            {
                return this.height;
            }
        }

        /// <summary>
        /// The image is as wide as it was given.
        /// </summary>
        internal override double NominalWidth
        {
            get
            {
                return this.width;
            }
        }
    }
}
