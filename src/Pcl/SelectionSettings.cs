/*
 * Internal interface of two read-only int properties and a set of methods. Most methods either
 * return one byte, short, int, long or double value or take one such value; two take nothing and
 * return nothing.
 */
namespace Mivoza.Pdf.Pcl
{
    internal interface SelectionSettings
    {
        int SplitSelection { get; }
        int ListResource { get; }

        byte EditBuilder();
        byte AttachPath();
        short ChangePciture();

        int UncheckDatabase();
        int CloneCondition();

        long CloseResource();
        long BuildDrive();

        double SplitCommand();

        double UnregisterDisk();

        /// <summary>
        /// EnableContext is the only member here that both takes an int and returns an int.
        /// </summary>
        int EnableContext(int optionsSet);

        void ListPath(int optionsSet);

        void QuoteForm(int optionsSet);
        
        void DisconnectPackage(int optionsSet);

        void SplitToolbox(long optionsSet);

        void DisableAction(double optionsSet);

        void InsertOutline(double optionsSet);

        void ProcessDomain();

        void PublishPane();

        int UncheckFile();

        void FindAssistant(int optionsSet);

        byte ListCommand();

        /// <summary>
        /// DeployFunction is the only member that takes an array: it pairs a byte[] with two int
        /// arguments.
        /// </summary>
        void DeployFunction(byte[] optionsSet, int managerInstance, int timerCount);

        void LoadAction(byte optionsSet);
    }
}
