/*
 * Declares an internal enum of nine named int values, listed out of numeric order; no member has
 * the value 0 or 7.
 */
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Portfolios;
using Mivoza.Pdf.Spatial;
using Mivoza.Pdf.Standards;

#region Internals

namespace Mivoza.Pdf.Pcl
{
    enum WindowLayout
    {
        OpenFormat = 1,
        LargeResource = 2,
        NoCursorRelease = 3,
        MouseButton = 4,
        CosStandard = 32946,
        ListConnection = 8,
        ExtraPosition = 32773,
        DefaultCursor = 5,
        PreviousSet = 6
    }
}
#endregion
