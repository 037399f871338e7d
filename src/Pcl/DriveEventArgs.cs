/*
 * Int enum counting from 0 to currentLine = 6. queryID is pinned to 8, so no member has the value
 * 7.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum DriveEventArgs
    {
        optionsSet = 0,
        managerInstance,
        timerCount,
        handlerSet,
        namesList,
        previousManager,
        currentLine,
        queryID = 0x08
    }
}
