namespace Mivoza.Pdf.Core.Security
{
    using Mivoza.Pdf.Core.Cos;

    /// <summary>
    /// Represents the value of a signature field: the signature dictionary that the field holds
    /// under /V.
    /// </summary>
    public class PdfDigitalSignature
    {
        private PdfCosDictionary signatureDictionary;

        /// <summary>
        /// Wraps an existing signature dictionary; its entries are read as they are.
        /// </summary>
        /// <param name="dictionary">The signature dictionary.</param>
        internal PdfDigitalSignature(PdfCosDictionary dictionary)
        {
            this.signatureDictionary = dictionary;
        }

        /// <summary>
        /// Gets the reason for the signing, or null when the dictionary has none.
        /// </summary>
        public string Reason
        {
            get { return this.signatureDictionary.GetKeyValueAsString(PdfNames.Reason, null); }
        }

        /// <summary>
        /// Gets the location of the signing, or null when the dictionary has none.
        /// </summary>
        public string Location
        {
            get { return this.signatureDictionary.GetKeyValueAsString(PdfNames.Location, null); }
        }

        /// <summary>
        /// Gets the signer's contact information, or null when the dictionary has none.
        /// </summary>
        public string ContactInfo
        {
            get { return this.signatureDictionary.GetKeyValueAsString(PdfNames.ContactInfo, null); }
        }

        /// <summary>
        /// Gets the signature dictionary that the field stores as its value.
        /// </summary>
        internal PdfCosDictionary AssignedDictionary
        {
            get { return this.signatureDictionary; }
        }
    }
}
