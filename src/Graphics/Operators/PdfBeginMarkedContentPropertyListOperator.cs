/*
 * Writes a marked-content sequence opener that pairs a tag with a property list given either as a
 * name or as a dictionary. WriteTo emits the tag, then the serialized properties, then whatever
 * base.WriteTo writes, and leaves out any part whose field is null. The property setters reject
 * null and check the properties type, but the constructor stores its arguments directly.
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
    /// Represents the BDC operator.
    /// </summary>
    public class PdfBeginMarkedContentPropertyListOperator : PdfContentStreamOperator
    {
        #region fields
        PdfCosName tag;
        /// <summary>
        /// Expected to be a Name or Dictionary object; only the Properties setter enforces this.
        /// </summary>
        PdfCosObject properties;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of BDC operator.
        /// </summary>
        public PdfBeginMarkedContentPropertyListOperator()
            : base(PdfContentStreamOperatorType.BeginMarkedContentPropertyList)
        {

        }
        /// <summary>
        /// Initializes new instance of BDC operator with the specified tag and properties.
        /// </summary>
        /// <param name="tag">Tag.</param>
        /// <param name="properties">Properties (Name or Dictionary).</param>
        public PdfBeginMarkedContentPropertyListOperator(PdfCosName tag, PdfCosObject properties)
            : base(PdfContentStreamOperatorType.BeginMarkedContentPropertyList)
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

                // Any other object type, such as an array or a number, is rejected before the
                // field changes.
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
            // A null tag writes nothing here, yet the properties and the base output still follow.
            if ((object)tag != null)
            {
                TreeNodeSerializer.WriteString(stream, tag.Value);

                stream.WriteByte((byte)32);
            }
            if ((object)properties != null)
            {
                // Created fresh for each call; the properties object writes itself through it,
                // whether it is a name or a whole dictionary.
                MenuItemConverter serializer = new MenuItemConverter(0, stream, new RegistryTable(), false);

                properties.Write(serializer, 0);

                // The trailing space keeps the serialized properties apart from the base.WriteTo
                // output, giving tag, space, properties, space, operator.
                stream.WriteByte((byte)32);
            }
            base.WriteTo(stream);
        }
        #endregion
    }
}
