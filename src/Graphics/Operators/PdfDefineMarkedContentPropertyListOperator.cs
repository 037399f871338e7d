/*
 * Writes a marked-content point that carries a tag and a property list, the list being a name or a
 * dictionary. The output order is tag, properties, then base.WriteTo; the tag and properties are
 * each followed by a space and are skipped when their field is null. Validation lives only in the
 * setters, so values given to the constructor reach the fields unchecked.
 */
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using System;
using Mivoza.Pdf.Core.Security;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the DP operator.
    /// </summary>
    public class PdfDefineMarkedContentPropertyListOperator : PdfContentStreamOperator
    {
        #region fields
        PdfCosName tag;
        /// <summary>
        /// Null when the default constructor is used and Properties is never set; WriteTo then
        /// writes only the tag and the base output.
        /// </summary>
        PdfCosObject properties;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of DP operator.
        /// </summary>
        public PdfDefineMarkedContentPropertyListOperator()
            : base(PdfContentStreamOperatorType.DefineMarkedContentPropertyList)
        {

        }
        /// <summary>
        /// Initializes new instance of DP operator with the specified tag and properties.
        /// </summary>
        /// <param name="tag">Tag.</param>
        /// <param name="properties">Properties (Name or Dictionary).</param>
        public PdfDefineMarkedContentPropertyListOperator(PdfCosName tag, PdfCosObject properties)
            : base(PdfContentStreamOperatorType.DefineMarkedContentPropertyList)
        {
            this.tag = tag;
            this.properties = properties;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets tag.
        /// </summary>
        public PdfCosName Tag
        {
            get
            {
                return tag;
            }
            set
            {
                // Null is refused, so a tag assigned through this property cannot be cleared again
                // through it.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                tag = value;
            }
        }
        /// <summary>
        /// Gets or sets properties (Name or Dictionary).
        /// </summary>
        public PdfCosObject Properties
        {
            get
            {
                return properties;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // The type test runs after the null test, so a null value raises
                // ArgumentNullException rather than the out-of-range error.
                if ((value.Type != PdfCosObjectType.Name) && (value.Type != PdfCosObjectType.Dictionary))
                {
                    throw new ArgumentOutOfRangeException("value", "Unsupported properties type is specified. Allowable types: Name or Dictionary.");
                }

                properties = value;
            }
        }
        #endregion
        #region methods
        internal override void WriteTo(Stream stream)
        {
            if ((object)tag != null)
            {
                TreeNodeSerializer.WriteString(stream, tag.Value);

                stream.WriteByte((byte)32);
            }
            if ((object)properties != null)
            {
                // A new serializer is created per call; properties.Write decides how a Name or a
                // Dictionary is rendered.
                MenuItemConverter serializer = new MenuItemConverter(0, stream, new RegistryTable(), false);

                properties.Write(serializer, 0);

                stream.WriteByte((byte)32);
            }
            // Called even when both fields are null, so the bare operator output is still written.
            base.WriteTo(stream);
        }
        #endregion
    }
}
