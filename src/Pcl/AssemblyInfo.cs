namespace Mivoza.Pdf.Pcl
{
    internal enum AssemblyInfo
    {
        optionsSet,
        managerInstance,
        timerCount,
        handlerSet,
        namesList
    }
}
