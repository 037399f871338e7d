/*
 * Holds the product, assembly and file version strings as constants.
 */
namespace Mivoza.Pdf.Pcl {
    internal class VersionInfo {
        private const string ProductVersion = "6.3.0";
        internal const string AssemblyVersion = "6.3.0.1";
        internal const string FileVersion = "6.3.0";
    }
}
