using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Destinations;

namespace Mivoza.Pdf.Actions
{
    /// <summary>
    /// Represents a go-to action: it changes the view to a destination in the current document.
    /// </summary>
    public class PdfGoToAction : PdfAction
    {
        private PdfDestination destination;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfGoToAction"/> class with no destination.
        /// </summary>
        public PdfGoToAction()
            : base(NewActionDictionary(PdfNames.GoTo))
        {
        }

        /// <summary>
        /// Reads the destination of a loaded action: an array whose first element is a number is a
        /// page number destination, any other array a page destination, and a string or a name a
        /// named destination.
        /// </summary>
        internal PdfGoToAction(PdfCosDictionary actionDictionary)
            : base(actionDictionary)
        {
            PdfCosObject target = actionDictionary[PdfNames.D];
            PdfCosArray destinationArray = target as PdfCosArray;
            if (destinationArray != null)
            {
                if (destinationArray[0] is PdfCosNumber)
                {
                    this.destination = new PdfPageNumberDestination(destinationArray);
                }
                else
                {
                    this.destination = new PdfPageDirectDestination(destinationArray);
                }
            }
            else if (target is PdfCosString)
            {
                this.destination = new PdfNamedDestination();
                ((PdfNamedDestination)this.destination).NameString = (PdfCosString)target;
            }
            else if (target is PdfCosName)
            {
                this.destination = new PdfNamedDestination(((PdfCosName)target).Value.Substring(1));
            }
        }

        /// <summary>
        /// Gets or sets the destination; a named destination is written by its name, any other by
        /// its destination array.
        /// </summary>
        public PdfDestination Destination
        {
            get
            {
                return this.destination;
            }
            set
            {
                this.destination = value;
                PdfNamedDestination namedDestination = value as PdfNamedDestination;
                if (namedDestination != null)
                {
                    this.CosDictionary[PdfNames.D] = namedDestination.NameString;
                }
                else if (value != null)
                {
                    this.CosDictionary[PdfNames.D] = value.DestinationArray;
                }
                else
                {
                    this.CosDictionary[PdfNames.D] = null;
                }
            }
        }
    }
}
