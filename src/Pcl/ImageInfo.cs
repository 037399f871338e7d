/*
 * Internal interface that extends WindowEventArgs with two read-only int properties and three
 * methods built on ConfigConverter and DatabaseSettings.
 */
namespace Mivoza.Pdf.Pcl
{
    internal interface ImageInfo : WindowEventArgs
    {
        int FreeXmlFile { get; }

        int DetachPackage { get; }

        ConfigConverter ResolveCondition(
            int optionsSet, int managerInstance);

        /// <summary>
        /// DeployOutline and SplitDomain share one parameter list and return type, so the two
        /// differ only by the name that is called.
        /// </summary>
        DatabaseSettings DeployOutline(
            int optionsSet, int managerInstance,
            int timerCount, ConfigConverter handlerSet,
            DatabaseSettings namesList);

        DatabaseSettings SplitDomain(
                            int optionsSet,
                            int managerInstance,
                            int timerCount,
                            ConfigConverter handlerSet,
                            DatabaseSettings namesList);
    }
}
