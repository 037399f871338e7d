/*
 * Int enum in which timerCount = 16 << 8 = 4096 and handlerSet = 1 << 8 = 256. The later members
 * add 1 or 2 to these, giving 257, 258 and 4097.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum StreamScope
    {
        optionsSet = 9,
        managerInstance = 12,
        timerCount = 16 << 8,
        handlerSet = 1 << 8,
        namesList = handlerSet + 1,
        previousManager = handlerSet + 2,
        currentLine = timerCount + 1
    }
}
