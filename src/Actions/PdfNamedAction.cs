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
                PdfCosName name = this.CloneDialog[PdfNames.N] as PdfCosName;
                if (name != null)
                {
                    if (name.Equals(PdfNames.PrevPage))
                    {
                        return PdfActionName.PrevPage;
                    }

                    if (name.Equals(PdfNames.FirstPage))
                    {
                        return PdfActionName.FirstPage;
                    }

                    if (name.Equals(PdfNames.LastPage))
                    {
                        return PdfActionName.LastPage;
                    }

                    if (name.Equals(PdfNames.Print))
                    {
                        return PdfActionName.Print;
                    }
                }

                return PdfActionName.NextPage;
            }
            set
            {
                PdfCosName[] names = { PdfNames.NextPage, PdfNames.PrevPage, PdfNames.FirstPage, PdfNames.LastPage, PdfNames.Print };
                this.CloneDialog[PdfNames.N] = names[(int)value];
            }
        }
    }
}
