namespace Mivoza.Pdf.Destinations
{
    /// <summary>
    /// Specifies type of the PDF destination.
    /// </summary>
    public enum PdfDestinationType
    {
        /// <summary>
        /// PDF destination that contains reference to the document page.
        /// </summary>
        PageDestination,

        /// <summary>
        /// PDF destination that contains document page number.
        /// </summary>
        PageNumberDestination,

        /// <summary>
        /// PDF destination that contains named reference to the document page.
        /// </summary>
        NamedDestination,
    }
}
