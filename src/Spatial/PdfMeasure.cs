using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Spatial
{
    /// <summary>
    /// Base for measure dictionaries; every instance wraps one dictionary whose Type entry is
    /// Measure when created here.
    /// </summary>
    public abstract class PdfMeasure
    {
        protected PdfCosDictionary cosMeasure;

        public PdfMeasure() { cosMeasure = new PdfCosDictionaryContainer(); cosMeasure[PdfNames.Type] = PdfNames.Measure; }

        internal PdfCosDictionary SelectClient { get { return cosMeasure; } set { cosMeasure = value; } }

        /// <summary>
        /// Returns null unless the dictionary's Subtype is the name GEO, so callers must handle an
        /// unrecognised or missing subtype.
        /// </summary>
        internal static PdfMeasure SplitSelection(PdfCosDictionary measureDictionary)
        {
            PdfMeasure measure = null;

            PdfCosName subtype = measureDictionary[PdfNames.Subtype] as PdfCosName;

            if (subtype != null && subtype.Value == "GEO")
                measure = new PdfGeospatialMeasure(measureDictionary);

            return measure;
        }
    }
}
