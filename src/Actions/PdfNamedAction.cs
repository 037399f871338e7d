using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Actions
{
    /// <summary>
    /// Represents a named action: one of the viewer's predefined navigation or print commands.
    /// </summary>
    public class PdfNamedAction : PdfAction
    {
        /// <summary>
        /// The N entry of each predefined action, in the order of PdfActionName.
        /// </summary>
        private static readonly PdfCosName[] actionNames = { PdfNames.NextPage, PdfNames.PrevPage, PdfNames.FirstPage, PdfNames.LastPage, PdfNames.Print };

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfNamedAction"/> class.
        /// </summary>
        /// <param name="actionName">The predefined action to run.</param>
        public PdfNamedAction(PdfActionName actionName)
            : base(NewActionDictionary(PdfNames.Named))
        {
            this.ActionName = actionName;
        }

        internal PdfNamedAction(PdfCosDictionary actionDictionary)
            : base(actionDictionary)
        {
        }

        /// <summary>
        /// Gets or sets the predefined action; an N entry that names none of them reads as
        /// NextPage.
        /// </summary>
        public PdfActionName ActionName
        {
            get
            {
                PdfCosName name = this.CosDictionary[PdfNames.N] as PdfCosName;
                int index = name == null ? -1 : Array.FindIndex(actionNames, name.Equals);
                return index < 0 ? PdfActionName.NextPage : (PdfActionName)index;
            }
            set
            {
                this.CosDictionary[PdfNames.N] = actionNames[(int)value];
            }
        }
    }
}
