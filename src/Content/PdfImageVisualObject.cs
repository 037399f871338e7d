namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a visual appearance of the PDF Image.
    /// </summary>
    public class PdfImageVisualObject : PdfVisualObject
    {
        PdfVisualImage _Image;

        /// <summary>
        /// The image is fixed at construction; there is no setter, so it cannot be replaced later.
        /// </summary>
        internal PdfImageVisualObject(PdfVisualImage image)
        {
            _Image = image;
            type = PdfVisualObjectType.Image;
        }

#region Public properties

        /// <summary>
        /// Gets the PDF image visual object.
        /// </summary>
        public PdfVisualImage Image
        {
            get 
            { 
                return _Image; 
            }
        }

#endregion
    }
}
