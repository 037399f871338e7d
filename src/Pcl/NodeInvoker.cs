/*
 * Int enum that starts at optionsSet = 2, so its values run from 2 to 5.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum NodeInvoker
    {
        optionsSet = 2,
        managerInstance,
        timerCount,
        handlerSet
    }
}
