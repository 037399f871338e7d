namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// Specifies lock type for signature field.
    /// </summary>
    public enum PdfSignatureLockType
    {
        /// <summary>
        /// Lock all fields. Other fields cannot be changed after the signature is applied.
        /// </summary>
        All,

        /// <summary>
        /// Lock only the specified fields. Other fields can be modified after the signature is applied.
        /// </summary>
        Include,

        /// <summary>
        /// Lock all fields except the specified fields. The specified fields can be modified after the signature is applied.
        /// </summary>
        Exclude,
    }
}
