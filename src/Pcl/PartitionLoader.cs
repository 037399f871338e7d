/*
 * Static class of int constants. optionsSet and managerInstance both equal 0x0f (15), and three
 * negative values follow: -2, -3 and -5.
 */
namespace Mivoza.Pdf.Pcl
{
    internal static class PartitionLoader
    {
        internal const int optionsSet = 0x0f;
        internal const int managerInstance = 0x0f;
        internal const int timerCount = 0x00;
        internal const int handlerSet = 0x01;
        internal const int namesList = 0x02;

        internal const int previousManager = -0x02;
        internal const int currentLine = -0x03;
        internal const int queryID = -0x05;
        /// <summary>
        /// 0x4000 is 16384 and 0x0400 is 1024; each is a single bit.
        /// </summary>
        internal const int optionsToken = 0x4000;
        internal const int variableMap = 0x0400;
    }
}
