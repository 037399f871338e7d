/*
 * Holds a set of static character and string tables; none has an initializer, so each stays null
 * until assigned, and as internal statics they are a single copy shared across the assembly.
 */
namespace Mivoza.Pdf.Pcl
{
    internal partial class ToolbarToken
    {
        /// <summary>
        /// Jagged arrays like this one hold each row as its own char array, so rows can differ in
        /// length and any row can be null.
        /// </summary>
        internal static char[][] optionsSet;
        internal static char[] managerInstance;
        internal static char[] timerCount;
        /// <summary>
        /// Once created, a string array's elements start as null.
        /// </summary>
        internal static string[] handlerSet;
        internal static char[] namesList;
        internal static string[] previousManager;
        internal static char[] currentLine;
        internal static char[] queryID;
        internal static char[][] optionsToken;
        internal static char[][] variableMap;
        internal static char[][] node;
        internal static char[][] logAvailable;
        internal static char[][] windowInstance;
        internal static char[][] windowCount;
        internal static char[][] parentId;
        internal static char[][] keywordsID;
        internal static char[][] parentLock;
        internal static char[][] cancelPosition;
    }
}
