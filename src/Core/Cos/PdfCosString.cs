using System;
using System.ComponentModel;
using System.Linq;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Core.Cos
{
    /// <summary>
    /// Defines a string object.
    /// </summary>
    public class PdfCosString : PdfCosObject
    {
        #region Private Fields

        private string stringValue;

        private byte[] binaryValue;        // This value used internal. It contains string value in binary form.

        #endregion Private Fields

        #region Construction

        /// <summary>
        /// Initializes a new instance of the PdfCosString class.
        /// </summary>
        public PdfCosString()
        {
            optionsSet = PdfCosObjectType.String;
        }

        /// <summary>
        /// Initializes new instance of PdfCosString class with specified value
        /// </summary>
        /// <param name="value"> Initial value of the PdfCosString object.</param>
        public PdfCosString(string value)
            : this()
        {
            stringValue = value;
        }

        /// <summary>
        /// Initializes new instance of PdfCosString class with specified byte[] value.
        /// </summary>
        /// <param name="binary"></param>
        internal PdfCosString(byte[] binary)
            : this()
        {
            binaryValue = binary;
        }

        #endregion Construction

        #region Public Properties

        /// <summary>
        /// Gets or sets value of the PdfCosString object.
        /// </summary>
        public string Value
        {
            get
            {
                return stringValue;
            }
            set
            {
                stringValue = value;
                binaryValue = null;
            }
        }

        /// <summary>
        /// Value of PDF string in binary format.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public byte[] BinaryValue
        {
            get
            {
                return binaryValue;
            }
            internal set
            {
                binaryValue = value;
            }
        }


        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Returns a string representation of PdfCosString.
        /// </summary>
        /// <returns> String representation of the PdfCosString.</returns>
        public override string ToString()
        {
            return stringValue;
        }


        internal override void Write(MenuItemConverter writer, long ownerNumber)
        {
            // The stored bytes win over the text; setting Value clears them so that the text is
            // used again.
            byte[] valueBinary = VectorDictionary.EncodeString(stringValue);
            if (binaryValue != null)
            {
                valueBinary = binaryValue;
            }

            // The owner's object number is passed, so the transform depends on the object that
            // contains this string.
            valueBinary = writer.SecurityHandler.Encrypt(valueBinary, (int)ownerNumber, 0);

            WriteLiteralString(writer.OutputStream, valueBinary);
        }

        /// <summary>
        /// Writes the data as a literal string in parentheses, escaping line breaks, tab,
        /// backspace, form feed, backslash and parentheses with a backslash; null data gives "()".
        /// </summary>
        internal void WriteLiteralString(System.IO.Stream output, byte[] data)
        {
            output.WriteByte((byte)'(');
            if (data != null)
            {
                for (int index = 0; index < data.Length; index++)
                {
                    if (data[index] == (byte)'\n')
                    {
                        output.WriteByte((byte)'\\');
                        output.WriteByte((byte)'n');
                    }
                    else if (data[index] == (byte)'\r')
                    {
                        output.WriteByte((byte)'\\');
                        output.WriteByte((byte)'r');
                    }
                    else if (data[index] == (byte)'\t')
                    {
                        output.WriteByte((byte)'\\');
                        output.WriteByte((byte)'t');
                    }
                    else if (data[index] == (byte)'\b')
                    {
                        output.WriteByte((byte)'\\');
                        output.WriteByte((byte)'b');
                    }
                    else if (data[index] == (byte)'\f')
                    {
                        output.WriteByte((byte)'\\');
                        output.WriteByte((byte)'f');
                    }
                    else if (data[index] == (byte)'\\')
                    {
                        output.WriteByte((byte)'\\');
                        output.WriteByte((byte)'\\');
                    }
                    else if (data[index] == (byte)'(')
                    {
                        output.WriteByte((byte)'\\');
                        output.WriteByte((byte)'(');
                    }
                    else if (data[index] == (byte)')')
                    {
                        output.WriteByte((byte)'\\');
                        output.WriteByte((byte)')');
                    }
                    else
                    {
                        output.WriteByte(data[index]);
                    }
                }
            }
            output.WriteByte((byte)')');
        }

        /// <summary>
        /// Determines whether PdfCosObject is equivalent to the specified object.
        /// </summary>
        /// <param name="objectToMatch"> Object to test.</param>
        /// <returns>true if object objectToMatch is equivalent to the current PdfCosObject.</returns>
        protected internal override bool IsLogicalMatch(PdfCosObject objectToMatch)
        {
            PdfCosString objectToMatchCosString = objectToMatch as PdfCosString;
            if (objectToMatchCosString == null)
            {
                return false;
            }

            // Strings that both hold binary values are compared by those bytes; otherwise the
            // text values are compared.
            if (binaryValue != null && objectToMatchCosString.binaryValue != null)
            {
                return binaryValue.SequenceEqual(objectToMatchCosString.binaryValue);
            }

            return (objectToMatchCosString.Value == Value);
        }

        #endregion Methods

        /// <summary>
        /// Both the text and the binary value are copied.
        /// </summary>
        internal override PdfCosObject DeepCopy()
        {
            PdfCosString copy = new PdfCosString(stringValue);
            copy.binaryValue = binaryValue != null ? (byte[])binaryValue.Clone() : null;
            return copy;
        }
    }

}
