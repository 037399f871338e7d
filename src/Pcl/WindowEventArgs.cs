/*
 * Declares an interface that is internal, since it has no access modifier, with six read-only int
 * properties and twenty methods over ints and DatabaseOptions. Implementers supply all behaviour;
 * nothing here holds state or fixes an order of calls.
 */
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Portfolios;
using Mivoza.Pdf.Spatial;
using Mivoza.Pdf.Standards;

#region Internals

namespace Mivoza.Pdf.Pcl
{
    interface WindowEventArgs
    {
        int JoinProject { get; }
        int CopyActivity { get; }
        int PrintActivity { get; }
        int ResolvePath { get; }
        int UnregisterIcon { get; }
        int RebuildMethod { get; }

        int ViewMenuItem(int optionsSet);
        int Disconnect(int optionsSet);
        int DetachAssistant(int optionsSet);
        int DisconnectImage(int optionsSet);
        int ShowConfig(int optionsSet);
        int IncreaseDirectory(int optionsSet);
        /// <summary>
        /// CheckPartition and CleanPane are the only members that take three ints.
        /// </summary>
        int CheckPartition(int optionsSet, int managerInstance, int timerCount);
        int CleanPane(int optionsSet, int managerInstance, int timerCount);
        int IncreaseFile(int optionsSet, int managerInstance);
        int GenerateControl(int optionsSet, int managerInstance);
        void RegisterProcess(int optionsSet, int managerInstance);
        void SplitAddin();
        DatabaseOptions PrintServer(DatabaseOptions optionsSet);
        int RemoveContext(int optionsSet, int managerInstance);
        int DeleteXmlFile(int optionsSet, int managerInstance);
        int SplitLine(int optionsSet);
        int HideImage(int optionsSet);
        /// <summary>
        /// SplitBitmap is overloaded: one form maps a DatabaseOptions, and the other takes no
        /// argument and returns an int. ResolveCondition alone returns a ConfigConverter.
        /// </summary>
        DatabaseOptions SplitBitmap(DatabaseOptions optionsSet);
        int SplitBitmap();
        ConfigConverter ResolveCondition(int optionsSet, int managerInstance);
    }
}
#endregion
