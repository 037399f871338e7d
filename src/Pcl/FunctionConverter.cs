using System.Collections.Generic;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.Operators;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Collects the images a page draws, image XObjects and inline images, also those drawn by
    /// its forms, with their corners in content space. It builds the visual objects of the page
    /// and keeps the images among them.
    /// </summary>
    internal class FunctionConverter : BuilderStack
    {
        private bool includeImageData;
        private List<PdfVisualImage> images;

        /// <summary>
        /// Initializes a new instance of the FunctionConverter class.
        /// </summary>
        internal FunctionConverter()
        {
            this.images = new List<PdfVisualImage>();
        }

        /// <summary>
        /// Gets or sets whether the image data is decoded into each image.
        /// </summary>
        internal bool IncludeImageData
        {
            get { return this.includeImageData; }
            set { this.includeImageData = value; }
        }

        /// <summary>
        /// Gets the images found, in content order; filled by HandleEndParsing.
        /// </summary>
        internal List<PdfVisualImage> Images
        {
            get { return this.images; }
        }

        /// <summary>
        /// The resource container given as Context is wrapped in the state the visual object
        /// builder reads. Text operators are passed over: they draw no image.
        /// </summary>
        public override void HandleOperator(PdfContentStreamOperatorType op, double[] doubleOperands, List<PdfCosObject> objectOperands)
        {
            if (!(this.context is QueueScope))
            {
                QueueScope scope = new QueueScope(this.context as PdfCosDictionary);
                scope.IncludeImageData = this.includeImageData;
                this.context = scope;
            }

            if (op == PdfContentStreamOperatorType.SetTextFontAndSize || op == PdfContentStreamOperatorType.ShowText
                || op == PdfContentStreamOperatorType.ShowText2 || op == PdfContentStreamOperatorType.ShowText3
                || op == PdfContentStreamOperatorType.ShowText4)
            {
                return;
            }

            base.HandleOperator(op, doubleOperands, objectOperands);
        }

        /// <summary>
        /// Keeps the images among the visual objects built from all streams.
        /// </summary>
        public override void HandleEndParsing()
        {
            for (int i = 0; i < this.VisualObjects.Count; i++)
            {
                PdfImageVisualObject imageObject = this.VisualObjects[i] as PdfImageVisualObject;

                if (imageObject != null)
                {
                    this.images.Add(imageObject.Image);
                }
            }
        }
    }
}
