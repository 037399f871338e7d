/*
 * PDF/A levels; UpdatePacket writes part 2 for PdfA2B, part 1 otherwise, and conformance B for
 * both.
 */
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Portfolios;
using Mivoza.Pdf.Spatial;
using Mivoza.Pdf.Standards;

#region Standards

namespace Mivoza.Pdf.Standards
{
    public enum PdfAFormat
    {
        PdfA1b = 0,
        PdfA2B = 1
    }
}
#endregion
