/*
 * Flags enum whose members are single bits of an int, meant to be combined with bitwise OR.
 */
using System;

namespace Mivoza.Pdf.Pcl
{
    [Flags]
    internal enum LineCollection
    {
        optionsSet = 1 << 0,
        managerInstance = 1 << 1,
        timerCount = 1 << 2,
        handlerSet = 1 << 14,
        namesList = 1 << 15,
        previousManager = 1 << 16,
        /// <summary>
        /// currentLine and windowCount are both 1 &lt;&lt; 25 (33554432). HasFlag on either is true
        /// whenever that bit is set, and a formatted value cannot tell the two apart.
        /// </summary>
        currentLine = 1 << 25,
        queryID = 1 << 12,
        optionsToken = 1 << 13,

        variableMap = 1 << 20,
        node = 1 << 22,
        logAvailable = 1 << 23,
        windowInstance = 1 << 24,
        windowCount = 1 << 25,
        parentId = 1 << 17,
        keywordsID = 1 << 18,

        parentLock = 1 << 19,
        cancelPosition = 1 << 21,
        firstLine = 1 << 26,
    }
}
