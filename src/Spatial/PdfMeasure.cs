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

        internal PdfCosDictionary CosDictionary { get { return cosMeasure; } set { cosMeasure = value; } }

        /// <summary>
        /// Returns a geospatial measure for the Subtype GEO and a rectilinear one for RL, the
        /// default when Subtype is missing; null for any other subtype, which callers must handle.
        /// </summary>
        internal static PdfMeasure CreateFromDictionary(PdfCosDictionary measureDictionary)
        {
            PdfMeasure measure = null;

            PdfCosName subtype = measureDictionary[PdfNames.Subtype] as PdfCosName;

            if (subtype != null && subtype.Value == "/GEO")
                measure = new PdfGeospatialMeasure(measureDictionary);
            else if (subtype == null || subtype.Value == "/RL")
                measure = new PdfRectilinearMeasure(measureDictionary);

            return measure;
        }
    }
}
