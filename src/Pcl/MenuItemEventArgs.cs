/*
 * Int enum of six members, numbered 0 to 5 from optionsSet.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum MenuItemEventArgs
    {
        optionsSet = 0,
        managerInstance,
        timerCount,
        handlerSet,
        namesList,
        previousManager
    }
}
