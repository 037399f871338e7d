/*
 * A page destination whose element 0 is a page index number rather than a page object, which
 * PageNumber reads and writes.
 */
namespace Mivoza.Pdf.Destinations {
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class PdfPageNumberDestination : PdfPageDestination {
        public PdfPageNumberDestination() {
            type = PdfDestinationType.PageNumberDestination;
        }

        internal PdfPageNumberDestination(PdfCosArray destination) {
            DestinationArray = destination;

            type = PdfDestinationType.PageNumberDestination;
        }

        public int PageNumber {
            get {
                PdfCosNumber pageNumber = DestinationArray[0] as PdfCosNumber;

                return (int)pageNumber.Value;
            }
            set {
                // Negative indexes are rejected before the array is touched.
                if (value < 0) {
                    throw new ArgumentOutOfRangeException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211726), Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211747));
                }

                // If slot 0 holds something else, such as a page object or null, it is replaced by
                // a new number; an existing number is changed in place.
                PdfCosNumber pageNumber = DestinationArray[0] as PdfCosNumber;

                if (pageNumber == null) {
                    pageNumber = new PdfCosNumber();
                    DestinationArray[0] = pageNumber;
                }

                pageNumber.Value = value;
            }
        }
    }
}
