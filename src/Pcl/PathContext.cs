/*
 * Struct that holds only int constants, so an instance carries no data and the values are read
 * through the type name.
 */
namespace Mivoza.Pdf.Pcl
{
    internal struct PathContext
    {
        /// <summary>
        /// Each large hex constant stays below 0x7fffffff, so it fits a signed int without a cast
        /// or an unchecked context.
        /// </summary>
        internal const int optionsSet = 0x62706363;
        internal const int managerInstance = 0x72657363;
        internal const int timerCount = 0x63646566;
        internal const int handlerSet = 0x636f6c72;
        internal const int namesList = 0x636d6170;
        internal const int previousManager = 0x6a703263;

        /// <summary>
        /// currentLine, node and parentLock are all 0, and variableMap and cancelPosition are both
        /// 1, so these constants are not unique.
        /// </summary>
        internal const int currentLine = 0x0000;

        /// <summary>
        /// queryID is 0x11 (17), one above optionsToken at 0x10 (16).
        /// </summary>
        internal const int queryID = 0x11;
        internal const int optionsToken = 0x10;

        internal const int variableMap = 0x01;
        internal const int node = 0x00;
        internal const int logAvailable = 0x72657364;
        internal const int windowInstance = 0x66747970;
        internal const int windowCount = 0x6a703220;
        internal const int parentId = 0x69686472;
        internal const int keywordsID = 0x07;
        internal const int parentLock = 0x00;
        internal const int cancelPosition = 0x01;
        internal const int firstLine = 0x0100;
        internal const int firstId = 0x64703269;
        internal const int previousLock = 0x6a703268;
        internal const int nodeToken = 0x6a502020;
        internal const int rootFont = 0x70636c72;
        internal const int lineCollection = 0x72726571;
        internal const int reasonList = 0x72657320;
        internal const int childUserData = 0x75726c20;
        internal const int pathCache = 0x75756964;
        internal const int reasonCache = 0x75696e66;
        internal const int addressInitialized = 0x75637374;
        internal const int parentPropStore = 0x786d6c20;
    }
}
