namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// A value that ImageInfo and WindowEventArgs resolve and hand on; its implementer owns its
    /// members.
    /// </summary>
    internal interface ConfigConverter
    {
    }
}
