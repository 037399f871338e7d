/*
 * Int enum that starts at optionsSet = -1, so managerInstance is 0, matching the default value,
 * and queryID is 6.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum WindowAttribute
    {
        optionsSet = -1,
        managerInstance = 0,
        timerCount,
        handlerSet,
        namesList,
        previousManager,
        currentLine,
        queryID
    }
}
