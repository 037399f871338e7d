using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Represents a name object.
    /// </summary> 
    public class PdfCosName : PdfCosObject
    {
        #region Private Fields

        private string nameValue;

        #endregion Private Fields


        #region Construction

        /// <summary>
        /// Initialize a new instance of the PdfCosName class.
        /// </summary>
        public PdfCosName()
        {
            optionsSet = PdfCosObjectType.Name;
        }

        /// <summary>
        /// Initialize a new instance of PdfCosName class with specified value.
        /// </summary>
        /// <param name="value"> Value of the PdfCosName</param>
        public PdfCosName(string value)
            : this()
        {
            Value = value;
        }


        #endregion Construction


        #region Public Properties


        /// <summary>
        /// Gets or sets value of the PdfCosName object.
        /// </summary>
        public string Value
        {
            get
            {
                return nameValue;
            }
            set
            {
                // An empty string is refused just like null, both with ArgumentNullException.
                if (value == null || value.Length == 0)
                {
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(36271));
                }
                // The value must keep its leading prefix; the constructor goes through this setter
                // as well.
                if (!value.StartsWith(XmlFileSite.SaveToolbox(330))) 
                {
                    throw new ArgumentException(XmlFileSite.SaveToolbox(36332));
                }
                nameValue = value;
            }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Converts a name to its value, so a name can be compared with or passed as the text it
        /// holds; a null name gives null.
        /// </summary>
        /// <param name="name">The name to convert.</param>
        public static implicit operator string(PdfCosName name)
        {
            return (object)name == null ? null : name.nameValue;
        }

        /// <summary>
        /// Returns string representation of the PdfCosName object.
        /// </summary>
        /// <returns> String representation of the PdfCosName object.</returns>
        public override string ToString()
        {
            return nameValue;
        }


        internal override void Write(MenuItemConverter writer, long ownerNumber)
        {
            TreeNodeSerializer.WriteString(writer.OutputStream, DirectoryDictionary.EscapeName(nameValue, true));
        }

        /// <summary>
        /// Determines whether PdfCosObject is equivalent to the specified object.
        /// </summary>
        /// <param name="objectToMatch"> Object to test.</param>
        /// <returns>true if object objectToMatch is equivalent to the current PdfCosObject</returns>
        protected internal override bool IsLogicalMatch(PdfCosObject objectToMatch)
        {
            PdfCosName objectToMatchCosName = objectToMatch as PdfCosName;
            if (objectToMatchCosName == null)
            {
                return false;
            }

            return (objectToMatchCosName.Value == Value);
        }

        #endregion Methods

        /// <summary>
        /// A new name with the same value, so the copy and this instance never share an object.
        /// </summary>
        internal override PdfCosObject DeepCopy()
        {
            return new PdfCosName(nameValue);
        }

        public override bool Equals(object obj)
        {
            PdfCosName objName = obj as PdfCosName;
            if (objName == null)
            {
                return false;
            }
            // Ordinal comparison in effect is not guaranteed; CompareTo uses the current culture's
            // string comparison.
            return this.nameValue.CompareTo(objName.Value) == 0;
        }

        public override int GetHashCode()
        {
            // Matches Equals for strings that compare equal in the culture and are also identical;
            // it throws if the value was never set.
            return this.nameValue.GetHashCode();
        }
    }
}
