/*
 * Four display choices for fractional values, numbered from zero in the order they are declared.
 */
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Portfolios;
using Mivoza.Pdf.Spatial;
using Mivoza.Pdf.Standards;

#region Spatial

namespace Mivoza.Pdf.Spatial
{
    public enum PdfFractionDisplay
    {
        Decimal = 0,
        Fraction = 1,
        Round = 2,
        Truncate = 3
    }
}
#endregion
