using Mivoza.Pdf.Core.Exceptions;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The exception a flow table throws when its columns need more width than the page leaves it.
    /// </summary>
    internal class ConfigStack : PdfException
    {
        internal ConfigStack(string message)
            : base(message)
        {
        }
    }
}
