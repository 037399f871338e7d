/*
 * Exposes a page destination's array as typed view settings. ZoomMode is read from the name in
 * element 1. Each coordinate accessor picks the slot its mode uses, returning 0 and ignoring
 * writes in modes without that coordinate. Changing the mode renames element 1 and then resizes
 * the array, so the existing numbers stay where they are and are read under the new layout.
 */
namespace Mivoza.Pdf.Destinations {
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public abstract class PdfPageDestination : PdfDestination {
        public PdfPageDestination() {
        }

        public PdfDestinationZoomMode ZoomMode {
            get {
                // A missing mode name, a non-name value and an unrecognised name all read as XYZ.
                PdfDestinationZoomMode zoomMode = PdfDestinationZoomMode.XYZ;

                PdfCosName mode = DestinationArray[1] as PdfCosName;

                if (mode != null) {
                    string modeValue = mode.Value;

                    if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(184798)) {
                        zoomMode = PdfDestinationZoomMode.XYZ;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179069)) {
                        zoomMode = PdfDestinationZoomMode.Fit;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179078)) {
                        zoomMode = PdfDestinationZoomMode.FitH;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179089)) {
                        zoomMode = PdfDestinationZoomMode.FitV;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179111)) {
                        zoomMode = PdfDestinationZoomMode.FitB;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179100)) {
                        zoomMode = PdfDestinationZoomMode.FitR;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179122)) {
                        zoomMode = PdfDestinationZoomMode.FitBH;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179135)) {
                        zoomMode = PdfDestinationZoomMode.FitBV;
                    }
                }

                return zoomMode;
            }
            set {
                // Element 1 gets a new mode name, so a name shared with other arrays (such as
                // the XYZ of a new destination) stays as it is; then the array is padded or
                // trimmed to the length that mode needs.
                if (value != ZoomMode) {
                    // The new name is a fixed prefix followed by the enum member's name, so the
                    // member FitH contributes the text FitH.
                    DestinationArray[1] = new PdfCosName(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(330) + value.ToString());

                    // AdjustArrayLength reads ZoomMode again, so it must run after element 1 has
                    // been replaced.
                    AdjustArrayLength();
                }
            }
        }

        public virtual double Top {
            get {
                double top = 0;

                // Top sits at slot 3 in XYZ, slot 2 in FitH and FitBH, and slot 5 in FitR; Fit,
                // FitB, FitV and FitBV have no Top.
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                        top = DestinationArray.GetElementAsNumber(3);
                        break;
                    case PdfDestinationZoomMode.FitH:
                    case PdfDestinationZoomMode.FitBH:
                        top = DestinationArray.GetElementAsNumber(2);
                        break;
                    case PdfDestinationZoomMode.FitR:
                        top = DestinationArray.GetElementAsNumber(5);
                        break;
                }
                return top;
            }
            set {
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                        DestinationArray[3] = new PdfCosNumber(value);
                        break;
                    case PdfDestinationZoomMode.FitH:
                    case PdfDestinationZoomMode.FitBH:
                        DestinationArray[2] = new PdfCosNumber(value);
                        break;
                    case PdfDestinationZoomMode.FitR:
                        DestinationArray[5] = new PdfCosNumber(value);
                        break;
                }
            }
        }

        public double Left {
            get {
                double left = 0;

                // Left is slot 2 in every mode that has one; Fit, FitB, FitH and FitBH have none,
                // so in those modes it reads 0.
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                    case PdfDestinationZoomMode.FitV:
                    case PdfDestinationZoomMode.FitR:
                    case PdfDestinationZoomMode.FitBV:
                        left = DestinationArray.GetElementAsNumber(2);
                        break;
                }
                return left;
            }
            set {
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                    case PdfDestinationZoomMode.FitV:
                    case PdfDestinationZoomMode.FitR:
                    case PdfDestinationZoomMode.FitBV:
                        DestinationArray[2] = new PdfCosNumber(value);
                        break;
                }
            }
        }

        public double Bottom {
            get {
                double bottom = 0;

                // Bottom and Right exist only in FitR, at slots 3 and 4.
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.FitR:
                        bottom = DestinationArray.GetElementAsNumber(3);
                        break;
                }

                return bottom;
            }
            set {
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.FitR:
                        DestinationArray[3] = new PdfCosNumber(value);
                        break;
                }
            }
        }

        public double Right {
            get {
                double right = 0;

                switch (ZoomMode) {
                    case PdfDestinationZoomMode.FitR:
                        right = DestinationArray.GetElementAsNumber(4);
                        break;
                }
                return right;
            }
            set {
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.FitR:
                        DestinationArray[4] = new PdfCosNumber(value);
                        break;
                }
            }
        }

        public double Zoom {
            get {
                double zoom = 0;

                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                        zoom = DestinationArray.GetElementAsNumber(4);
                        break;
                }

                // The stored value is a factor and the property a percentage, so a stored 1.5
                // reads as 150; modes other than XYZ report 0.
                return zoom * 100;
            }
            set {
                // Negative percentages are clamped to 0 before dividing, so -20 stores 0 and 150
                // stores 1.5.
                if (value < 0) {
                    value = 0;
                }

                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                        DestinationArray[4] = new PdfCosNumber(value / 100);
                        break;
                }
            }
        }

        /// <summary>
        /// Pads with zeros or trims from the end to the mode's length: 5 for XYZ, 2 for Fit and
        /// FitB, 3 for the one-coordinate modes and at least 6 for FitR. The kept numbers are not
        /// remapped, so switching [page, mode, 10, 700, 1] from XYZ to FitR gives [page, mode, 10,
        /// 700, 1, 0], where 700 is now Bottom, 1 is Right and 0 is Top.
        /// </summary>
        private void AdjustArrayLength() {
            switch (ZoomMode) {
                case PdfDestinationZoomMode.XYZ:
                    for (; DestinationArray.Length > 5; ) {
                        DestinationArray.RemoveAt(DestinationArray.Length - 1);
                    }

                    for (; DestinationArray.Length < 5; ) {
                        DestinationArray.Add(new PdfCosNumber(0d));
                    }
                    break;
                case PdfDestinationZoomMode.Fit:
                case PdfDestinationZoomMode.FitB:
                    for (; DestinationArray.Length > 2; ) {
                        DestinationArray.RemoveAt(DestinationArray.Length - 1);
                    }
                    break;
                case PdfDestinationZoomMode.FitH:
                case PdfDestinationZoomMode.FitV:
                case PdfDestinationZoomMode.FitBH:
                case PdfDestinationZoomMode.FitBV:
                    // Switching from XYZ to FitH turns [page, mode, 10, 700, 1] into [page, mode,
                    // 10], so the former Left value 10 is read as Top.
                    for (; DestinationArray.Length > 3; ) {
                        DestinationArray.RemoveAt(DestinationArray.Length - 1);
                    }

                    for (; DestinationArray.Length < 3; ) {
                        DestinationArray.Add(new PdfCosNumber(0d));
                    }
                    break;
                case PdfDestinationZoomMode.FitR:
                    // FitR only pads, so an array longer than six elements is kept as it is.
                    for (; DestinationArray.Length < 6; ) {
                        DestinationArray.Add(new PdfCosNumber(0d));
                    }
                    break;
            }
        }
    }
}
