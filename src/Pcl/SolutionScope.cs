/*
 * Int enum that starts at optionsSet = 1 and ends at queryID = 8, so the default value 0 names no
 * member.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum SolutionScope
    {
        optionsSet = 1,
        managerInstance,
        timerCount,
        handlerSet,
        namesList,
        previousManager,
        currentLine,
        queryID
    }
}
