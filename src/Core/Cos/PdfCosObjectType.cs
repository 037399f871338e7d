using System;
using System.Collections.Generic;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// PDF COS object type.
    /// </summary>
    public enum PdfCosObjectType
    {
        /// <summary>
        /// PdfCosFile.
        /// </summary>
        File,

        /// <summary>
        /// PdfCosIndirectReference.
        /// </summary>
        IndirectReference,

        /// <summary>
        /// PdfCosReal.
        /// </summary>
        Cos,

        /// <summary>
        /// PdfCosDictionary.
        /// </summary>
        Dictionary,

        /// <summary>
        /// PdfCosArray.
        /// </summary>
        Array,

        /// <summary>
        /// PdfCosNumber.
        /// </summary>
        Number,
        
        /// <summary>
        /// PdfCosString.
        /// </summary>
        String,

        /// <summary>
        /// PdfCosName.
        /// </summary>
        Name,

        /// <summary>
        /// PdfCosBool.
        /// </summary>
        Bool,

        /// <summary>
        /// PdfCosStream.
        /// </summary>
        Stream,

        /// <summary>
        /// Null.
        /// </summary>
        Null,
    }
}
