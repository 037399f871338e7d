namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// A value that IconManager and WindowEventArgs take and hand back unchanged; its implementer
    /// owns its members.
    /// </summary>
    internal interface DatabaseOptions
    {
    }
}
