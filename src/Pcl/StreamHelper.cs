/*
 * Holds ten static string-to-int dictionaries that are shared across the whole program; the class
 * has no methods of its own.
 */
using System.Collections.Generic;

namespace Mivoza.Pdf.Pcl
{
    internal class StreamHelper
    {
        /// <summary>
        /// Static fields start as null, and none is created here. A lookup on a field before a
        /// Dictionary is assigned throws NullReferenceException.
        /// </summary>
        internal static Dictionary<string, int> variableMap;
        internal static Dictionary<string, int> rootKeywords;
        internal static Dictionary<string, int> categoryLength;
        internal static Dictionary<string, int> previousAddressAndtimerCount;
        internal static Dictionary<string, int> userDataDisposedAndtimerCount;
        internal static Dictionary<string, int> firstCaptionAndtimerCount;
        internal static Dictionary<string, int> pathAvailableAndtimerCount;
        internal static Dictionary<string, int> firstTimerAndtimerCount;
        internal static Dictionary<string, int> rootNamesAndtimerCount;
        internal static Dictionary<string, int> currentCategoryAndtimerCount;
    }
}
