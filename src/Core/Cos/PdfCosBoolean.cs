using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Represents a boolean cos object.
    /// </summary>
    public class PdfCosBoolean : PdfCosObject
    {
        #region Fields

        private bool boolValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PDFCosBoolean class.
        /// </summary>
        public PdfCosBoolean()
        {
            // Default value is false.
            optionsSet = PdfCosObjectType.Bool;
        }

        /// <summary>
        /// Initializes a new instance of the PDFCosBoolean class with the specified value.
        /// </summary>
        /// <param name="value">Boolean value.</param>
        public PdfCosBoolean(bool value)
            : this()
        {
            boolValue = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return boolValue ? XmlFileSite.SaveToolbox(35876) : XmlFileSite.SaveToolbox(35865);
        }

        internal override void Write(MenuItemConverter context, long objectNumber)
        {
            TreeNodeSerializer.WriteString(context.OutputStream, boolValue ? XmlFileSite.SaveToolbox(35876) : XmlFileSite.SaveToolbox(35865));
        }


        /// <summary>
        /// Matches any boolean object with the same value, not only the same instance.
        /// </summary>
        protected internal override bool IsLogicalMatch(PdfCosObject objectToMatch)
        {
            PdfCosBoolean otherObejct = objectToMatch as PdfCosBoolean;

            if (otherObejct == null)
            {
                return false;
            }
            
            return otherObejct.Value == Value;
        }

        internal override PdfCosObject DeepCopy()
        {
            return new PdfCosBoolean(boolValue);
        }

        #endregion

        #region General Properties

        /// <summary>
        /// Shared instances; since Value has a public setter, changing one of these changes every
        /// user of it.
        /// </summary>
        private static PdfCosBoolean trueValue = new PdfCosBoolean(true);

        private static PdfCosBoolean falseValue = new PdfCosBoolean(false);

        /// <summary>
        /// Gets the true PdfCosBoolean object.
        /// </summary>
        public static PdfCosBoolean True
        {
            get
            {
                // Only reached if the field is null; the initializer normally fills it first.
                if (trueValue == null)
                {
                    trueValue = new PdfCosBoolean(true);
                }
                return trueValue;
            }
        }

        /// <summary>
        /// Gets the false PdfCosBoolean object.
        /// </summary>
        public static PdfCosBoolean False
        {
            get
            {
                if (falseValue == null)
                {
                    falseValue = new PdfCosBoolean(false);
                }
                return falseValue;
            }
        }

        /// <summary>
        /// Gets the boolean value.
        /// </summary>
        public bool Value
        {
            get { return boolValue; }
            set { boolValue = value; }
        }
    
        #endregion

    }
}
