namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The Data Matrix numeric: each pair of digits becomes one codeword.
    /// </summary>
    internal class DriveManager : NumericDataEncoder
    {
    }
}
