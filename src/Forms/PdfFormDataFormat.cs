namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// Specifies PDF interactive form data format.
    /// </summary>
    public enum PdfFormDataFormat
    {
        /// <summary>
        /// Acrobat forms data format (FDF).
        /// </summary>
        FDF,

        /// <summary>
        /// XFDF format.
        /// </summary>
        XFDF,

        /// <summary>
        /// XML format.
        /// </summary>
        XML,
    }
}
