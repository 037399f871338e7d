/*
 * Struct that holds only constants, a mix of short and int. An instance carries no data, values
 * are read as MenuEventArgs.name, and many of the constants share a value.
 */
namespace Mivoza.Pdf.Pcl
{
    internal struct MenuEventArgs
    {
        /// <summary>
        /// Most short constants are negative hex values. For example, -0x00ad is -173, which lies
        /// within short's range of -32768 to 32767.
        /// </summary>
        internal const short optionsSet = -0x00ad;
        internal const short managerInstance = -0x00ae;
        internal const short timerCount = -0x009c;
        internal const short handlerSet = -0x009d;
        internal const short namesList = -0x0027;
        internal const short previousManager = -0x006e;

        internal const short currentLine = 0x0002;

        /// <summary>
        /// From here some constants are int. A short and an int constant with the same number, such
        /// as previousLock and optionsToken, compare equal after widening.
        /// </summary>
        internal const int queryID = 0x02;
        internal const int optionsToken = 0x01;
        internal const int variableMap = 0x26;
        /// <summary>
        /// 0xffff (65535) exceeds the maximum value of short, so these constants have to be int.
        /// node, logAvailable and cancelPosition all hold 65535.
        /// </summary>
        internal const int node = 0xffff;
        internal const int logAvailable = 0xffff;
        internal const short windowInstance = -0x00a9;
        internal const short windowCount = -0x00a8;
        internal const short parentId = -0x00a1;
        internal const short keywordsID = -0x00a0;
        internal const short parentLock = -0x009f;
        internal const int cancelPosition = 0xffff;
        internal const short firstLine = -0x00a3;
        internal const short firstId = -0x00a4;
        internal const short previousLock = 0x01;
        internal const short nodeToken = -0x00a2;
        internal const int rootFont = 0x0000;
        /// <summary>
        /// lineCollection, pathCache, outputEnabled and optionsToken all equal 1, and logLength,
        /// childContainer and rootFont all equal 0, so no value maps back to a single name.
        /// </summary>
        internal const int lineCollection = 0x01;
        internal const int reasonList = 0x02;
        internal const int childUserData = 0x08;
        internal const int pathCache = 0x01;
        internal const int reasonCache = 0x04;
        internal const int addressInitialized = 0x02;
        internal const int parentPropStore = 0x10;
        internal const short generatorCache = -0x00af;
        internal const short lockAvailable = -0x00b1;
        internal const short url = -0x006d;
        internal const short previousKeywords = -0x006f;

        internal const short namePosition = 0x06;

        internal const short firstData = -0x0070;
        internal const int childOptions = 0x1f;
        internal const int previousVariable = 0x03;
        internal const int lastReason = 0x07;
        internal const int colorID = 0x05;
        internal const int logLength = 0x00;
        internal const int outputEnabled = 0x01;
        internal const int wrapperHandle = 0x02;
        internal const int childContainer = 0x00;
        internal const int messageToken = 0x07;
        internal const short sessionDisposed = -0x00ab;
    }
}
