namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The Data Matrix Base 256: a latch, the length and the bytes, randomized.
    /// </summary>
    internal class MethodAttribute : Base256DataEncoder
    {
    }
}
