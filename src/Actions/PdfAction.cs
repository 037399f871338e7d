using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Actions
{
    /// <summary>
    /// Base class for the PDF actions: an action dictionary whose S entry names the action type.
    /// </summary>
    public abstract class PdfAction
    {
        private PdfCosDictionary actionDictionary;

        /// <summary>
        /// Wraps the given action dictionary; a new action passes an empty one and writes its own
        /// Type and S entries.
        /// </summary>
        /// <param name="actionDictionary">The action dictionary.</param>
        internal PdfAction(PdfCosDictionary actionDictionary)
        {
            this.actionDictionary = actionDictionary;
        }

        /// <summary>
        /// Gets the action dictionary that is written into the document.
        /// </summary>
        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return this.actionDictionary;
            }
        }

        /// <summary>
        /// Creates the action class that matches the S entry of a loaded action dictionary, or null
        /// when the dictionary is null or names an action type that the library does not model.
        /// </summary>
        /// <param name="actionDictionary">The loaded action dictionary.</param>
        /// <returns>The action, or null.</returns>
        internal static PdfAction CreateFromDictionary(PdfCosDictionary actionDictionary)
        {
            if (actionDictionary == null)
            {
                return null;
            }

            PdfCosName actionType = actionDictionary[PdfNames.S] as PdfCosName;
            if (actionType == null)
            {
                return null;
            }

            if (actionType.Equals(PdfNames.GoTo))
            {
                return new PdfGoToAction(actionDictionary);
            }

            if (actionType.Equals(PdfNames.JavaScript))
            {
                return new PdfJavaScriptAction(actionDictionary);
            }

            if (actionType.Equals(PdfNames.Named))
            {
                return new PdfNamedAction(actionDictionary);
            }

            if (actionType.Equals(PdfNames.Rendition))
            {
                return new WindowToken(actionDictionary);
            }

            return null;
        }

        /// <summary>
        /// Creates a new action dictionary of the given action type.
        /// </summary>
        /// <param name="actionType">The S entry of the action.</param>
        /// <returns>The new dictionary.</returns>
        internal static PdfCosDictionary NewActionDictionary(PdfCosName actionType)
        {
            PdfCosDictionary actionDictionary = new PdfCosDictionaryContainer();
            actionDictionary[PdfNames.Type] = PdfNames.Action;
            actionDictionary[PdfNames.S] = actionType;
            return actionDictionary;
        }
    }
}
