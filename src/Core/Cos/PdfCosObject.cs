using System;
using Mivoza.Pdf;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Represents an abstract base class for cos objects.
    /// </summary>
    public abstract class PdfCosObject
    {
        #region Fields

        internal PdfCosObjectType optionsSet;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfCosObject class.
        /// </summary>
        public PdfCosObject()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes this object's file syntax to the output in the context; the base writes nothing,
        /// so a subtype that does not override it emits no bytes.
        /// </summary>
        internal virtual void Write(MenuItemConverter context, long objectNumber)
        {
        }

        internal virtual void ClearContents()
        {
        }

        /// <summary>
        /// Returns a copy for deep cloning; the base returns this same instance, so only overriding
        /// types are truly copied.
        /// </summary>
        internal virtual PdfCosObject DeepCopy()
        {
            return this;
        }

        /// <summary>
        /// Content comparison; the base never matches, so types without an override are never
        /// treated as equal.
        /// </summary>
        protected internal virtual bool IsLogicalMatch(PdfCosObject objectToMatch)
        {
            return false;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the object type.
        /// </summary>
        public PdfCosObjectType Type
        {
            get { return optionsSet; }
        }

        #endregion
    }
}
