using System;
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.Operators;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Finds the Bates numbers of a page: marked content whose property list has the BatesN
    /// subtype holds the number in its Contents entry. In removal mode the content is copied
    /// operator by operator without those marked sections.
    /// </summary>
    internal class ReferenceInvoker : PdfContentParser
    {
        private bool removeNumbers;
        private PdfBlockStream output;
        private List<string> batesNumbers;
        /// <summary>
        /// Marked-content depth inside a Bates section; zero outside.
        /// </summary>
        private int batesDepth;
        private byte[] copyBuffer;

        /// <summary>
        /// Initializes a new instance of the ReferenceInvoker class.
        /// </summary>
        internal ReferenceInvoker()
        {
            this.batesNumbers = new List<string>();
            this.copyBuffer = new byte[4096];
        }

        /// <summary>
        /// Gets or sets whether the Bates sections are removed: the other operators are copied to
        /// OutputStream.
        /// </summary>
        internal bool RemoveBatesNumbers
        {
            get { return this.removeNumbers; }
            set { this.removeNumbers = value; }
        }

        /// <summary>
        /// Gets or sets the stream that receives the content without the Bates sections.
        /// </summary>
        internal PdfBlockStream OutputStream
        {
            get { return this.output; }
            set { this.output = value; }
        }

        /// <summary>
        /// Gets the Bates numbers found, in content order.
        /// </summary>
        internal List<string> BatesNumbers
        {
            get { return this.batesNumbers; }
        }

        /// <summary>
        /// Tracks the Bates sections and, in removal mode, copies each operator outside them with
        /// its operands as they stand in the source.
        /// </summary>
        public override void HandleOperator(PdfContentStreamOperatorType op, double[] doubleOperands, List<PdfCosObject> objectOperands)
        {
            bool inside = this.batesDepth > 0;

            if (op == PdfContentStreamOperatorType.BeginImage)
            {
                // The image data belongs to this operator, so it is copied or dropped with it.
                this.IncludeInlineImage();
            }
            else if (op == PdfContentStreamOperatorType.BeginMarkedContent && inside)
            {
                this.batesDepth++;
            }
            else if (op == PdfContentStreamOperatorType.BeginMarkedContentPropertyList)
            {
                string number = inside ? null : this.FindBatesNumber(objectOperands);

                if (inside || number != null)
                {
                    this.batesDepth++;
                }

                if (number != null)
                {
                    this.batesNumbers.Add(number);
                }
            }
            else if (op == PdfContentStreamOperatorType.EndMarkedContent && inside)
            {
                this.batesDepth--;
            }

            if (this.removeNumbers && !inside && this.batesDepth == 0)
            {
                this.CopySource(this.output, this.operatorStartIndex, this.operatorEndIndex, this.copyBuffer);
            }
        }

        /// <summary>
        /// The number of a BDC property list, given inline or by name; null when it is no Bates
        /// number.
        /// </summary>
        private string FindBatesNumber(List<PdfCosObject> objectOperands)
        {
            PdfCosDictionary properties = objectOperands.Count > 1 ? objectOperands[1] as PdfCosDictionary : null;

            if (properties == null && objectOperands.Count > 1)
            {
                properties = this.FindPropertyInResources(this.context as PdfCosDictionary, objectOperands[1] as PdfCosName);
            }

            if (properties == null || !PdfNames.BatesN.Equals(properties[PdfNames.Subtype]))
            {
                return null;
            }

            PdfCosString number = properties[PdfNames.Contents] as PdfCosString;

            return number != null ? number.Value : "";
        }
    }
}
