/*
 * Wraps one named destination as a name string plus a dictionary whose D entry holds the target's
 * array. An instance built from an existing dictionary picks its target class from the first
 * element of that array. A new instance starts with an empty dictionary until Destination is set.
 */
namespace Mivoza.Pdf.Destinations {
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class PdfNamedDestination : PdfDestination {
        private PdfCosDictionary dictionary;
        private PdfCosString nameString;
        private PdfDestination destination;

        public PdfNamedDestination() {
            // A named destination has no array of its own; its target's array lives under D in the
            // dictionary.
            DestinationArray = null;
            // With no name given, the current time in ticks, written as digits, serves as the
            // name.
            nameString = new PdfCosString(DateTime.Now.Ticks.ToString());
            dictionary = new PdfCosDictionaryContainer();
            type = PdfDestinationType.NamedDestination;
        }

        public PdfNamedDestination(string name) {
            // Blank or whitespace-only names are rejected here, while the Name setter rejects only
            // null or empty values.
            if (name == null || name.Trim() == "") {
                throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211717));
            }

            DestinationArray = null;
            nameString = new PdfCosString(name);
            dictionary = new PdfCosDictionaryContainer();
            type = PdfDestinationType.NamedDestination;
        }

        internal PdfNamedDestination(PdfCosDictionary namedDestination) {
            DestinationArray = null;

            dictionary = namedDestination;

            PdfCosArray destinationArray = namedDestination[PdfNames.D] as PdfCosArray;

            if (destinationArray != null) {
                // A number in slot 0 means a page index, and anything else, such as a page
                // reference, means a direct page target. With no D array, Destination stays null.
                if (destinationArray[0] is PdfCosNumber) {
                    destination = new PdfPageNumberDestination(destinationArray);
                }
                else {
                    destination = new PdfPageDirectDestination(destinationArray);
                }
            }

            type = PdfDestinationType.NamedDestination;
        }

        internal PdfCosDictionary DestinationDictionary { get { return dictionary; } }

        internal PdfCosString NameString {
            get { return nameString; }
            set { nameString = value; }
        }

        public string Name {
            get { return nameString.Value; }
            set {
                if (string.IsNullOrEmpty(value)) {
                    throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(1608));
                }

                nameString.Value = value;
            }
        }

        public PdfDestination Destination {
            get { return destination; }
            set {
                if (value == null) {
                    throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211694));
                }

                destination = value;

                // The new target's array goes into D at once, so the dictionary that the
                // collection stores as the pair's value shows the change.
                dictionary[PdfNames.D] = destination.DestinationArray;
            }
        }
    }
}
