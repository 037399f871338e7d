using System;
using System.Globalization;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Represents a number object.
    /// </summary>
    public class PdfCosNumber : PdfCosObject
    {
        #region Private Fields

        private double numberValue;

        #endregion Private Fields

        #region Construction

        /// <summary>
        /// Initializes a new instance of PdfCosNumber class.
        /// </summary>
        public PdfCosNumber()
        {
            optionsSet = PdfCosObjectType.Number;
        }

        /// <summary>
        /// Initializes new instance of PdfCosNumber class with specified value.
        /// </summary>
        /// <param name="value"> Value of the PdfCosNumber object.</param>
        public PdfCosNumber(double value)
            : this()
        {
            numberValue = value;
        }

        #endregion Construction

        #region Public Properties

        /// <summary>
        /// Gets or sets value of the PdfCosNumber object.
        /// </summary>
        public double Value
        {
            get
            {
                return numberValue;
            }
            set
            {
                numberValue = value;
            }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Returns string representation of the PdfCosNumber object.
        /// </summary>
        /// <returns> String representation of the PdfCosNumber object.</returns>
        public override string ToString()
        {
            // Invariant culture keeps the decimal separator independent of the machine locale.
            return numberValue.ToString(XmlFileSite.SaveToolbox(36389), CultureInfo.InvariantCulture);
        }

        internal override void Write(MenuItemConverter writer, long ownerNumber)
        {
            TreeNodeSerializer.WriteNumbers(writer.OutputStream, new double[] { numberValue });
        }

        /// <summary>
        /// Determines whether PdfCosObject is equivalent to the specified object.
        /// </summary>
        /// <param name="objectToMatch"> Object to test.</param>
        /// <returns>true if object objectToMatch is equivalent to the current PdfCosObject</returns>
        protected internal override bool IsLogicalMatch(PdfCosObject objectToMatch)
        {
            PdfCosNumber objectToMatchCosReal = objectToMatch as PdfCosNumber;
            if (objectToMatchCosReal == null)
            {
                return false;
            }
            // Exact double comparison: values that differ only by rounding do not match.
            return (objectToMatchCosReal.Value == Value);
        }

        #endregion Methods

        internal override PdfCosObject DeepCopy()
        {
            return new PdfCosNumber(numberValue);
        }

        public override bool Equals(object obj)
        {
            PdfCosNumber objNumber = obj as PdfCosNumber;
            if (objNumber == null)
            {
                return false;
            }
            // Exact comparison, consistent with GetHashCode, so equal numbers hash equally.
            return this.numberValue == objNumber.Value;
        }

        public override int GetHashCode()
        {
            return this.numberValue.GetHashCode();
        }
    }
}
