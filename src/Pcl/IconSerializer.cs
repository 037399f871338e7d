/*
 * Int enum of three members valued 0, 1 and 2.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum IconSerializer
    {
        optionsSet = 0,
        managerInstance,
        timerCount,
    }
}
