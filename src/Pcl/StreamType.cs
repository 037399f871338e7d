/*
 * Int enum with implicit consecutive values, from optionsSet = 0 to generatorCache = 30. Inserting
 * or reordering a member changes every later value.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum StreamType
    {
        optionsSet = 0,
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
        lineCollection,

        reasonList,
        childUserData,
        pathCache,
        reasonCache,
        addressInitialized,
        parentPropStore,
        generatorCache,

        /// <summary>
        /// lockAvailable is set equal to nodeToken (21), so the two compare equal and a formatted
        /// 21 may show either name.
        /// </summary>
        lockAvailable = nodeToken
    }
}
