using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Encodings;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Represents content pdf legacy converter.
    /// </summary>
    internal class PdfContentLegacyConverter : AssistantManager
    {
        /// <summary>
        /// Rectangles in page space whose covered content is dropped while the parser rewrites the
        /// page's content streams.
        /// </summary>
        private List<PdfStandardRectangle> redactionAreas;
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the PdfContentLegacyConverter class.
        /// </summary>
        /// <remarks>
        /// Only parameterized constructor can be used.
        /// </remarks>
        internal PdfContentLegacyConverter(PdfCosDictionary pageDictionary)
            : base(pageDictionary)
        {
            // The list starts empty; the redactor fills it after construction and before parsing
            // starts.
            this.redactionAreas = new List<PdfStandardRectangle>();
            this.Encodings = new PdfEncodingCollection();
        }

        #endregion Constructors and Destructors

        #region Internal Properties

        /// <summary>
        /// The list itself is returned, not a copy, so callers add areas to it directly.
        /// </summary>
        internal List<PdfStandardRectangle> RedactionAreas
        {
            get
            {
                return this.redactionAreas;
            }
        }

        #endregion Internal Properties
    }
}
