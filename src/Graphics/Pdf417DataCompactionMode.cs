using System;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies PDF417 barcode data compaction mode.
    /// </summary>
    public enum Pdf417DataCompactionMode
    {
        /// <summary>
        /// Text (ECMA-6 character set);
        /// </summary>
        Text,

        /// <summary>
        /// Numeric (only use the decimal digits 0 through 9).
        /// </summary>
        Numeric,

        /// <summary>
        /// Byte (arbitrary binary data).
        /// </summary>
        Byte,
    }
}
