/*
 * Two-member int enum: optionsSet = 0 and managerInstance = 1.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum StoreResolver
    {
        optionsSet = 0,
        managerInstance
    }
}
