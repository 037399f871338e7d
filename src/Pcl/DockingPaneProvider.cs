/*
 * Models a reference to an indirect object as an object number and a generation number. Write
 * emits both numbers as integers followed by a fixed string, ToString formats the same pair with
 * invariant culture, and IsLogicalMatch compares both numbers; nothing here resolves the
 * referenced object.
 */
using System;
using System.Globalization;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Represents a reference to an indirect object.
    /// </summary>
    internal class DockingPaneProvider : PdfCosObject
    {
        #region Private Fields

        private long objectNumber;

        private int generationNumber;

        #endregion Private Fields

        /// <summary>
        /// Initialize a new instance of the reference.
        /// </summary>
        public DockingPaneProvider()
        {
            // Every instance gets the IndirectReference type tag here; the two-number constructor
            // reaches this line through this().
            optionsSet = Core.Cos.PdfCosObjectType.IndirectReference;
        }
        /// <summary>
        /// Initialize a new instance of the reference with the specified object and generation numbers.
        /// </summary>
        /// <param name="optionsSet">Object Number</param>
        /// <param name="managerInstance">Generation Number</param>
        public DockingPaneProvider(int optionsSet, int managerInstance)
            : this()
        {
            // Inside this constructor the parameter named optionsSet hides the inherited field of
            // that name, so this line stores the object number; the type tag was already set by
            // this().
            this.objectNumber = optionsSet;
            this.generationNumber = managerInstance;
        }

        #region Public Properties
        /// <summary>
        /// Stored as long although the constructor takes int, so only this setter can assign
        /// numbers beyond the int range.
        /// </summary>
        public long ObjectNumber
        {
            get
            {
                return objectNumber;
            }
            set
            {
                objectNumber = value;
            }
        }


        public int GenerationNumber
        {
            get
            {
                return generationNumber;
            }
            set
            {
                generationNumber = value;
            }
        }

        #endregion Public Propertites

        #region Internal Methods

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(36249), objectNumber, generationNumber);
        }

        internal override void Write(MenuItemConverter writer, long ownerNumber)
        {
            // The generation number is widened to long so both numbers go out in one WriteIntegers
            // call, in the order object number then generation.
            TreeNodeSerializer.WriteIntegers(writer.OutputStream, new long[] { this.objectNumber, this.generationNumber });
            TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(36268));
        }

        protected internal override bool IsLogicalMatch(PdfCosObject objectToMatch)
        {
            DockingPaneProvider objectToMatchCosObjectNumber = objectToMatch as DockingPaneProvider;
            if (objectToMatchCosObjectNumber == null)
            {
                return false;
            }
            // Both numbers must agree: references 5 0 and 5 1 do not match, and an object of any
            // other type never matches.
            return objectToMatchCosObjectNumber.ObjectNumber == this.ObjectNumber && objectToMatchCosObjectNumber.GenerationNumber == this.GenerationNumber;
        }

        #endregion Internal Methods
    }
}
