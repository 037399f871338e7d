using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Represents a null object.
    /// </summary>
    public class PdfCosNull : PdfCosObject
    {
        #region Private Fields

        private static PdfCosNull instance;

        #endregion Private Fields

        #region Construction

        /// <summary>
        /// Initializes a new instance of PdfCosNull class.
        /// </summary>
        public PdfCosNull()
        {
            optionsSet = PdfCosObjectType.Null;
        }

        #endregion Construction

        #region Public Properties

        /// <summary>
        /// Singleton instance of the PdfCosNull class.
        /// </summary>
        internal static PdfCosNull Instance
        {
            // Lazy creation is not synchronized, so two threads may each create an instance; both
            // behave the same.
            get
            {
                if (instance == null)
                {
                    instance = new PdfCosNull();
                }
                return instance;
            }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Returns a string representation of the PdfCosNull object.
        /// </summary>
        /// <returns>String representation of the PdfCosNull object.</returns>
        public override string ToString()
        {
            return XmlFileSite.SaveToolbox(35885);
        }

        internal override void Write(MenuItemConverter writer, long ownerNumber)
        {
            TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(35885));
        }

        /// <summary>
        /// Determines whether PdfCosObject is equivalent to the specified object.
        /// </summary>
        /// <param name="objectToMatch">Object to test.</param>
        /// <returns>True if the objectToMatch is equivalent to the current PdfCosObject.</returns>
        protected internal override bool IsLogicalMatch(PdfCosObject objectToMatch)
        {
            // Any null object matches any other, since a null carries no value.
            PdfCosNull objectToMatchCosNull = objectToMatch as PdfCosNull;
            return (objectToMatchCosNull != null);
        }

        #endregion Methods
    }
}
