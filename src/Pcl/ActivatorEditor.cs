/*
 * Int enum of six members with implicit values, from optionsSet = 0 to previousManager = 5.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum ActivatorEditor
    {
        optionsSet,
        managerInstance,
        timerCount,
        handlerSet,
        namesList,
        previousManager
    }
}
