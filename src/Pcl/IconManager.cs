/*
 * Internal interface made of twelve read-only int properties and a set of methods. Most methods
 * take and return int values; a few take or return DatabaseOptions or DatabaseSettings, and
 * CloseSymbol and CloseProcess return nothing.
 */
namespace Mivoza.Pdf.Pcl
{
    internal interface IconManager
    {
        int HideDeployment { get; }
        int FreeOptions { get; }

        int AddPackage { get; }

        int AddCondition { get; }
        int ProcessIcon { get; }
        int DisconnectEmulator { get; }
        int AttachQueue { get; }
        int ClearDatabase { get; }
        int ExtractView { get; }
        int SelectControl { get; }
        int EditActivity { get; }
        int ReduceDevice { get; }

        int FindBuilder(int optionsSet);

        int ListServer(int optionsSet);

        int QuotePlugin(int optionsSet, int managerInstance);

        int BatchBuildEditor(int optionsSet, int managerInstance);

        int OpenDevice(int optionsSet);

        int OrderOptions(int optionsSet);

        int CloneLine(int optionsSet);

        void CloseSymbol(int optionsSet, int managerInstance);

        void CloseProcess();

        DatabaseOptions UpdateTemplate(DatabaseOptions optionsSet);

        int PublishDatabase(int optionsSet);

        int SplitSolution(int optionsSet);

        /// <summary>
        /// UnregisterComponent is overloaded. This form maps a DatabaseOptions to a
        /// DatabaseOptions, while the next takes no argument and returns int, so the argument list
        /// decides which one is called.
        /// </summary>
        DatabaseOptions UnregisterComponent(DatabaseOptions optionsSet);

        int UnregisterComponent();

        int FormatNetwork(int optionsSet);

        /// <summary>
        /// PublishSolution and PrintDialog have identical signatures, so a caller tells them apart
        /// only by name.
        /// </summary>
        DatabaseSettings PublishSolution(DatabaseSettings optionsSet, int managerInstance);
        DatabaseSettings PrintDialog(DatabaseSettings optionsSet, int managerInstance);
    }
}
