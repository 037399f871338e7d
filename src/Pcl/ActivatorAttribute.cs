/*
 * Internal int enum in which every member has an explicit hex value, so the order of the members
 * and the blank-line groups have no effect on the numbers.
 */
namespace Mivoza.Pdf.Pcl
{
    internal enum ActivatorAttribute
    {
        /// <summary>
        /// The values begin at 0x00fe (254) and 0x00ff (255), then pass 0x0100 (256), so they do
        /// not fit in a single byte.
        /// </summary>
        optionsSet = 0x00fe,
        managerInstance = 0x00ff,
        timerCount = 0x0100,
        handlerSet = 0x0101,
        namesList = 0x0102,
        /// <summary>
        /// The numbering skips 0x0104 and 0x0105 before currentLine. Gaps like this recur through
        /// the list, so the values are not contiguous.
        /// </summary>
        previousManager = 0x0103,

        currentLine = 0x0106,
        queryID = 0x0107,
        optionsToken = 0x0108,

        variableMap = 0x0109,
        node = 0x010a,
        logAvailable = 0x010d,

        windowInstance = 0x010e,
        windowCount = 0x010f,
        parentId = 0x0110,
        keywordsID = 0x0111,

        parentLock = 0x0112,
        cancelPosition = 0x0115,
        firstLine = 0x0116,
        firstId = 0x0117,

        previousLock = 0x0118,
        nodeToken = 0x0119,
        rootFont = 0x011a,
        lineCollection = 0x011b,

        reasonList = 0x011c,
        childUserData = 0x011d,
        pathCache = 0x011e,
        reasonCache = 0x011f,
        addressInitialized = 0x0120,
        parentPropStore = 0x0121,

        generatorCache = 0x0122,
        lockAvailable = 0x0123,
        url = 0x0124,
        previousKeywords = 0x0125,

        namePosition = 0x0128,
        firstData = 0x0129,

        childOptions = 0x012d,
        previousVariable = 0x0131,
        lastReason = 0x0132,

        colorID = 0x013b,
        logLength = 0x013c,
        outputEnabled = 0x013d,
        wrapperHandle = 0x013e,

        childContainer = 0x013f,
        messageToken = 0x0140,
        sessionDisposed = 0x0141,

        propStoreMap = 0x0142,
        filterDisposed = 0x0143,
        activeColor = 0x0144,
        messagePosition = 0x0145,

        uriCache = 0x014c,
        userDataAvailable = 0x014d,
        timerCache = 0x014e,
        namesCount = 0x0150,
        lastMessage = 0x0151,
        syncObjectLength = 0x0152,
        nodeDisposed = 0x0153,
        currentUrl = 0x0154,
        colorDisposed = 0x0155,
        previousAddress = 0x0156,

        /// <summary>
        /// A second block begins at 0x0200 (512). The first block ends at previousAddress = 0x0156
        /// (342).
        /// </summary>
        keywordsHandle = 0x0200,
        userDataDisposed = 0x0201,
        firstCaption = 0x0202,
        pathAvailable = 0x0203,
        namesCollection = 0x0205,
        firstTimer = 0x0206,
        rootGenerator = 0x0207,
        containerID = 0x0208,

        rootNames = 0x0209,
        currentCategory = 0x0211,

        lastWrapper = 0x0212,
        nextReason = 0x0213,
        activeAddress = 0x0214,

        /// <summary>
        /// userDataLength = 0x8298 (33432) stands far above both blocks.
        /// </summary>
        userDataLength = 0x8298,
    }
}
