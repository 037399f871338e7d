namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies DataMatrix data encoding.
    /// </summary>
    public enum DataMatrixEncoding
    {
        /// <summary>
        /// Determine encoding automatically.
        /// </summary>
        Auto = 0,

        /// <summary>
        /// Encode data as ASCII.
        /// </summary>
        ASCII,

        /// <summary>
        /// Encode data as Base256.
        /// </summary>
        Base256,

        /// <summary>
        /// Encode data as digits (0-9). 
        /// </summary>
        Numeric,
    }
}
