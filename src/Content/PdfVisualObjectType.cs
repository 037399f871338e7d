namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Specifies PDF visual object type.
    /// </summary>
    public enum PdfVisualObjectType
    {
        /// <summary>
        /// Path.
        /// </summary>
        Path,

        /// <summary>
        /// Text.
        /// </summary>
        Text,

        /// <summary>
        /// Image.
        /// </summary>
        Image,

        /// <summary>
        /// Form external object.
        /// </summary>
        FormXObject,

        /// <summary>
        /// Shading.
        /// </summary>
        Shading,
    }
}
