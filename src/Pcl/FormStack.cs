namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The Data Matrix ASCII: each byte becomes one codeword, bytes above 127 two.
    /// </summary>
    internal class FormStack : AsciiDataEncoder
    {
    }
}
