namespace Mivoza.Pdf.Destinations
{
    /// <summary>
    /// Specifies PDF destination zoom mode.
    /// </summary>
    public enum PdfDestinationZoomMode
    {
        /// <summary>
        /// Display the page at the specified zoom factor.
        /// </summary>
        XYZ,

        /// <summary>
        /// Fit the entire page within the window.
        /// </summary>
        Fit,

        /// <summary>
        /// Display page width to the top of the window.
        /// </summary>
        FitH,

        /// <summary>
        /// Display page height within the window.
        /// </summary>
        FitV,

        /// <summary>
        /// Fit given rectangle within the window.
        /// </summary>
        FitR,

        /// <summary>
        /// Fit page content box within the window.
        /// </summary>
        FitB,

        /// <summary>
        /// Fit page content box width to the top of the window.
        /// </summary>
        FitBH,

        /// <summary>
        /// Fit page content box height within the window.
        /// </summary>
        FitBV,
    }
}
