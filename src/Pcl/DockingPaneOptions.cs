namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Maps one int code to another; the wrappers built on TextFileList pass each incoming code
    /// through it before forwarding the call.
    /// </summary>
    internal interface DockingPaneOptions
    {
        /// <summary>
        /// Returns the code that stands for the given one.
        /// </summary>
        int SplitCommand(int optionsSet);
    }
}
