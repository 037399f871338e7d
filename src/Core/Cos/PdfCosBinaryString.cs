using System;
using System.Text;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Represents a binary cos string.
    /// </summary>
    public class PdfCosBinaryString : PdfCosObject
    {
        #region Fields

        private byte[] data;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PDFCosBinaryString class.
        /// </summary>
        public PdfCosBinaryString()
        {
            optionsSet = PdfCosObjectType.String;
        }

        /// <summary>
        /// Initializes a new instance of the PDFCosBinaryString class with the specified value.
        /// </summary>
        public PdfCosBinaryString(byte[] value)
            : this()
        {
            data = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the binary value.
        /// </summary>
        public byte[] Value
        {
            get { return data; }
            set { data = value; }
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
            StringBuilder builder = new StringBuilder();

            if (data != null)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    // One formatted piece per byte; a null value yields just the delimiters.
                    builder.AppendFormat(XmlFileSite.SaveToolbox(35811), data[i]);
                }
            }

            return XmlFileSite.SaveToolbox(35826) + builder.ToString() + XmlFileSite.SaveToolbox(35829);
        }

        internal override void Write(MenuItemConverter context, long objectNumber)
        {
            string tempTable = XmlFileSite.SaveToolbox(35832);
            int index = 0;

            // Data is passed through the context's encryption step keyed by the object number
            // before writing; the result may be null, giving an empty string.
            byte[] bytes = context.SecurityHandler.Encrypt(data, (int)objectNumber, 0);

            // Bytes 60 and 62 are the ASCII angle brackets that delimit a hexadecimal string.
            context.OutputStream.WriteByte(60);

            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; ++i)
                {
                    // High nibble first, then low nibble, so each byte becomes two table
                    // characters, e.g. 0xA7 gives index 10 then 7.
                    index = bytes[i] >> 4 & 0x0F;
                    context.OutputStream.WriteByte((byte)tempTable[index]);

                    index = bytes[i] & 0x0F;
                    context.OutputStream.WriteByte((byte)tempTable[index]);
                }
            }

            context.OutputStream.WriteByte(62);
        }

        /// <summary>
        /// Binary strings never match, even with equal bytes.
        /// </summary>
        protected internal override bool IsLogicalMatch(PdfCosObject objectToMatch)
        {
            //
            // It's pretty danger to do this comparison. We can miss some semantically equal objects in case
            // of cifferent encoding in strings and of custom encryption.
            //

            return false;
        }

        internal override PdfCosObject DeepCopy()
        {
            // The copy shares the same byte array with the original, so changing its contents
            // affects both.
            return new PdfCosBinaryString(data);
        }

        #endregion
    }
}
