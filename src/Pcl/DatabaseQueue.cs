/*
 * Int enum whose 24 members take implicit consecutive values, from optionsSet = 0 to
 * lineCollection = 23. The blank lines skip no numbers, and inserting a member shifts every later
 * value.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum DatabaseQueue
    {
        optionsSet,
        managerInstance,
        timerCount,
        handlerSet,
        namesList,
        previousManager,
        currentLine,
        queryID,
        optionsToken,

        variableMap,
        node,
        logAvailable,

        windowInstance,
        windowCount,
        parentId,
        keywordsID,

        parentLock,
        cancelPosition,
        firstLine,
        firstId,

        previousLock,
        nodeToken,
        rootFont,
        lineCollection
    }
}
