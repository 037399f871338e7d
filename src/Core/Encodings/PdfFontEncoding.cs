namespace Mivoza.Pdf.Core.Encodings
{
    /// <summary>
    /// PDF content encoding.
    /// </summary>
    public enum PdfFontEncoding
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Microsoft Symbol.
        /// </summary>
        MicrosoftSymbol,

        /// <summary>
        /// Unicode.
        /// </summary>
        Unicode,

        /// <summary>
        /// ShiftJis.
        /// </summary>
        ShiftJis,

        /// <summary>
        /// GB2312.
        /// </summary>
        GB2312,

        /// <summary>
        /// Big5.
        /// </summary>
        Big5,

        /// <summary>
        /// Wansung.
        /// </summary>
        Wansung,

        /// <summary>
        /// Johab.
        /// </summary>
        Johab,

        /// <summary>
        /// AdobeStandard.
        /// </summary>
        AdobeStandard,

        /// <summary>
        /// AdobeExpert.
        /// </summary>
        AdobeExpert,

        /// <summary>
        /// AdobeCustom.
        /// </summary>
        AdobeCustom,

        /// <summary>
        /// AdobeLatin1.
        /// </summary>
        AdobeLatin1,

        /// <summary>
        /// AdobeLatin2.
        /// </summary>
        AdobeLatin2,

        /// <summary>
        /// MacRoman.
        /// </summary>
        MacRoman
    }
}
