/*
 * Three kinds of point data, latitude, longitude and altitude, numbered from zero.
 */
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Portfolios;
using Mivoza.Pdf.Spatial;
using Mivoza.Pdf.Standards;

#region Spatial

namespace Mivoza.Pdf.Spatial
{
    public enum PdfPointDataType
    {
        Latitude = 0,
        Longitude = 1,
        Altitude = 2
    }
}
#endregion
