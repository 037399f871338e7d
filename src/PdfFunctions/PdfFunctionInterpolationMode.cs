/*
 * Names two interpolation modes with the values 1 and 3; the default value 0 names neither.
 */
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Portfolios;
using Mivoza.Pdf.Spatial;
using Mivoza.Pdf.Standards;

#region PdfFunctions

namespace Mivoza.Pdf.PdfFunctions
{
    public enum PdfFunctionInterpolationMode
    {
        Linear = 1,
        CubicSpline = 3
    }
}

#endregion
