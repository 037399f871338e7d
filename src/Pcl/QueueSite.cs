using System;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Represents an object whose text is written to the output as it is.
    /// </summary>
    internal class QueueSite : PdfCosObject
    {
        #region Private Fields

        /// <summary>
        /// Written to the output exactly as stored, without escaping or delimiters.
        /// </summary>
        private string text;

        #endregion Private Fields

        #region Construction
        /// <summary>
        /// Initializes a new instance of the QueueSite class.
        /// </summary>
        internal QueueSite()
        {

        }

        /// <summary>
        /// Initializes a new instance of the QueueSite class with specified text.
        /// </summary>
        /// <param name="value"></param>
        internal QueueSite(string value)
            : this()
        {
            Text = value;
        }

        #endregion Construction

        #region Internal Properties

        /// <summary>
        /// Gets or sets text of the QueueSite object.
        /// </summary>
        internal string Text
        {
            get
            {
                return text;
            }
            set
            {
                // Empty text is refused just like null, so a placeholder always writes at least
                // one character.
                if (value == null || value.Length == 0)
                {
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(36412));
                }
                text = value;
            }
        }

        #endregion Internal Properties

        #region Methods

        /// <summary>
        /// Returns a string representation of the QueueSite object.
        /// </summary>
        /// <returns>String representation of the QueueSite object.</returns>
        public override string ToString()
        {
            return text;
        }

        internal override void Write(MenuItemConverter writer, long ownerNumber)
        {
            TreeNodeSerializer.WriteString(writer.OutputStream, ToString());
        }


        /// <summary>
        /// Determines whether PdfCosObject is equivalent to the specified object.
        /// </summary>
        /// <param name="objectToMatch"> Object to test.</param>
        /// <returns>true if object objectToMatch is equivalent to the current PdfCosObject.</returns>
        protected internal override bool IsLogicalMatch(PdfCosObject objectToMatch)
        {
            QueueSite objectToMatchPCLString = objectToMatch as QueueSite;
            if (objectToMatchPCLString == null)
            {
                return false;
            }

            return (objectToMatchPCLString.Text == Text);
        }
        #endregion Methods
    }
}
