/*
 * Draws a form XObject referenced by name, and can resolve that name to the form itself. The
 * FormXObject getter looks the name up in the Resources and then the XObject dictionaries of
 * Context.ContentStreamContainer, wraps the stream it finds in a PdfFormXObject and keeps it.
 * WriteTo emits only the name and the operator. Context must therefore be set before the getter is
 * used, though writing does not need it.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using System.IO;
using System;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the "Do" operator.
    /// </summary>
    public class PdfDisplayFormXObjectOperator : PdfContentStreamOperator
    {
        #region fields
        private PdfCosName formXObjectID;
        /// <summary>
        /// Cache filled by the first successful lookup or by the setter; changing FormXObjectID
        /// later does not reset it.
        /// </summary>
        private PdfFormXObject formXObject;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of Do operator.
        /// </summary>
        public PdfDisplayFormXObjectOperator()
            : base(PdfContentStreamOperatorType.DisplayXObject)
        {

        }
        /// <summary>
        /// Initializes new instance of Do operator with the specified form xobject ID.
        /// </summary>
        /// <param name="formXObjectID">XObject ID.</param>
        public PdfDisplayFormXObjectOperator(PdfCosName formXObjectID)
            : base(PdfContentStreamOperatorType.DisplayXObject)
        {
            this.formXObjectID = formXObjectID;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets form xobject id.
        /// </summary>
        public PdfCosName FormXObjectID
        {
            get
            {
                return formXObjectID;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                formXObjectID = value;
            }
        }
        /// <summary>
        /// Gets or sets form object.
        /// </summary>
        public PdfFormXObject FormXObject
        {
            get
            {
                // While the cache is null every read repeats the lookup, so a resource added later
                // is still found.
                if (formXObject == null)
                {
                    PdfCosDictionary resourceDictionary = Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

                    if (resourceDictionary != null)
                    {
                        PdfCosDictionary xobjectDictionary = resourceDictionary[PdfNames.XObject] as PdfCosDictionary;

                        if ((object)xobjectDictionary != null)
                        {
                            // An entry that is missing or is not a stream leaves the result null
                            // instead of throwing.
                            PdfCosStream formStream = xobjectDictionary[formXObjectID] as PdfCosStream;

                            if ((object)formStream != null)
                            {
                                formXObject = new PdfFormXObject(formStream);
                            }
                        }
                    }
                }
                return formXObject;
            }
            // Only the cache is set; the resources dictionary is not touched.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                formXObject = value;
            }
        }
        #endregion
        #region methods
        internal override void WriteTo(Stream stream)
        {
            // Without an ID nothing is written, not even the operator keyword.
            if ((object)formXObjectID != null)
            {
                TreeNodeSerializer.WriteString(stream, formXObjectID.Value);

                stream.WriteByte((byte)32);

                base.WriteTo(stream);
            }
        }
        #endregion
    }
}
