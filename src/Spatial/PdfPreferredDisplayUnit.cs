/*
 * Preferred display units, grouped by hundreds: lengths start at 1, areas at 101 and angles at
 * 201.
 */
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Portfolios;
using Mivoza.Pdf.Spatial;
using Mivoza.Pdf.Standards;

#region Spatial

namespace Mivoza.Pdf.Spatial
{
    public enum PdfPreferredDisplayUnit
    {
        /// <summary>
        /// No member is zero, so a default value of this type matches none of them.
        /// </summary>
        Metre = 1,
        Kilometre = 2,
        Foot = 3,
        USFoot = 4,
        Mile = 5,
        NauticalMile = 6,
        SquareMetre = 101,
        Hectare = 102,
        SquareKilometre = 103,
        SquareUSFoot = 104,
        Acre = 105,
        SquareMile = 106,
        Degree = 201,
        Grad = 202,
    }
}
#endregion
