/*
 * Holds the array a destination writes into the document, plus the kind of destination, which each
 * subclass records in its own constructor.
 */
namespace Mivoza.Pdf.Destinations {
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public abstract class PdfDestination {
        private PdfCosArray destinationArray;
        protected PdfDestinationType type;

        /// <summary>
        /// A new destination starts as [null, XYZ, 0, 792, 1]: no page, XYZ mode, left 0, top 792
        /// and a zoom factor of 1, which Zoom reports as 100.
        /// </summary>
        public PdfDestination() {
            destinationArray = new PdfCosArray();
            destinationArray.Add(PdfCosNull.Instance);
            destinationArray.Add(PdfNames.XYZ);
            destinationArray.Add(new PdfCosNumber(0d));
            destinationArray.Add(new PdfCosNumber(792d));
            destinationArray.Add(new PdfCosNumber(1d));
        }

        internal PdfCosArray DestinationArray {
            get { return destinationArray; }
            set { destinationArray = value; }
        }

        public PdfDestinationType Type { get { return type; } }
    }
}
