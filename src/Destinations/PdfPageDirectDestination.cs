/*
 * A page destination that points at a page object rather than a page index. Setting Page stores
 * the page's container in element 0. Top converts between a distance from the page's top edge and
 * the stored value, and takes the page's rotation into account when set.
 */
namespace Mivoza.Pdf.Destinations {
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class PdfPageDirectDestination : PdfPageDestination {
        private PdfPage page;

        public PdfPageDirectDestination() {
            type = PdfDestinationType.PageDestination;
        }

        internal PdfPageDirectDestination(PdfCosArray directDestination) {
            DestinationArray = directDestination;

            type = PdfDestinationType.PageDestination;
        }

        public PdfPage Page {
            get { return page; }
            set {
                if (page != value) {
                    page = value;

                    if (page == null) {
                        // Clearing the page stores a new null object in slot 0.
                        DestinationArray[0] = new PdfCosNull();
                    }
                    else {
                        DestinationArray[0] = page.ContentStreamContainer;
                    }
                }
            }
        }

        public override double Top {
            get {
                double top = base.Top;

                if (Page != null) {
                    // With a page, the stored value becomes a distance from the top edge, so a
                    // height of 792 and a stored 692 read as 100.
                    top = Page.Height - top;
                }

                return top;
            }
            set {
                double top = 0;
                double left = Left;

                if (Page != null) {
                    // Rotation 0 stores height minus value, and 90 moves the value into Left and
                    // stores top 0. 180 sets Left to the width and stores the value, and 270
                    // stores the width as top and height minus value as Left. Any other rotation
                    // stores top 0 and keeps Left.
                    switch (Page.Rotation) {
                        case 0:
                            top = Page.Height - value;
                            break;
                        case 90:
                            left = value;
                            top = 0;
                            break;
                        case 180:
                            left = Page.Width;
                            top = value;
                            break;
                        case 270:
                            top = Page.Width;
                            left = Page.Height - value;
                            break;
                        default:
                            break;
                    }
                }
                else {
                    top = value;
                }

                // Left is written after Top and takes effect only in modes that have a Left slot.
                base.Top = top;
                Left = left;
            }
        }
    }
}
