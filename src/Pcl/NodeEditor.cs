/*
 * Int enum with explicit values in which pairs share a number: optionsSet and managerInstance are
 * 0, timerCount and handlerSet are 1, optionsToken and variableMap are 6, and windowInstance and
 * windowCount are 9.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum NodeEditor
    {
        optionsSet = 0,
        managerInstance = 0,
        timerCount = 1,
        handlerSet = 1,
        namesList = 2,
        previousManager = 3,
        currentLine = 4,
        queryID = 5,
        optionsToken = 6,
        variableMap = 6,
        node = 7,
        logAvailable = 8,
        windowInstance = 9,
        windowCount = 9
    }
}
