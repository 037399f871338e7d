/*
 * Selects the fill color space by resource name and can register a new color space under that
 * name. Each ColorSpace assignment sets a changed flag. After emitting the name and the operator,
 * WriteTo copies the color space into the ColorSpace dictionary inside Resources of
 * Context.ContentStreamContainer, creating both dictionaries when they are absent.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using System.IO;
using System;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the cs operator.
    /// </summary>
    public class PdfSetFillColorSpaceOperator : PdfContentStreamOperator
    {
        #region fields
        PdfCosName colorSpaceID;
        PdfColorSpace colorSpace;
        /// <summary>
        /// True only when the last ColorSpace assignment replaced a different instance; it is never
        /// cleared after writing, so each later WriteTo registers the same entry again.
        /// </summary>
        bool colorSpaceChanged;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of cs operator.
        /// </summary>
        public PdfSetFillColorSpaceOperator()
            : base(PdfContentStreamOperatorType.SetFillColorSpace)
        {

        }
        /// <summary>
        /// Initializes new instance of cs operator with the specified color space ID.
        /// </summary>
        /// <param name="colorSpaceID">Color space ID.</param>
        public PdfSetFillColorSpaceOperator(PdfCosName colorSpaceID)
            : base(PdfContentStreamOperatorType.SetFillColorSpace)
        {
            this.colorSpaceID = colorSpaceID;
        }

        internal PdfSetFillColorSpaceOperator(PdfCosName colorSpaceID, PdfColorSpace colorSpace)
            : this(colorSpaceID)
        {
            // Assigned to the field directly, leaving colorSpaceChanged false, so WriteTo does not
            // register this color space.
            this.colorSpace = colorSpace;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets color space ID.
        /// </summary>
        public PdfCosName ColorSpaceID
        {
            get
            {
                return colorSpaceID;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                colorSpaceID = value;
            }
        }
        /// <summary>
        /// Gets or sets color space.
        /// </summary>
        public PdfColorSpace ColorSpace
        {
            get
            {
                return colorSpace;
            }
            set
            {
                // Compared by reference, so assigning the instance already held sets the flag to
                // false even if an earlier assignment had set it true.
                colorSpaceChanged = (object)value != (object)colorSpace;
                colorSpace = value;
            }
        }
        #endregion
        #region methods
        internal override void WriteTo(Stream stream)
        {
            if ((object)colorSpaceID != null)
            {
                TreeNodeSerializer.WriteString(stream, colorSpaceID.Value);

                stream.WriteByte((byte)32);

                base.WriteTo(stream);

                // With no Context, the name and the operator are still written but the resources
                // stay unchanged.
                if ((colorSpaceChanged) && (colorSpace != null) && (Context != null))
                {
                    PdfCosDictionary resources = Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

                    if (resources == null)
                    {
                        resources = new PdfCosDictionary();

                        Context.ContentStreamContainer[PdfNames.Resources] = resources;
                    }

                    PdfCosDictionary colorSpaceList = resources[PdfNames.ColorSpace] as PdfCosDictionary;

                    if (colorSpaceList == null)
                    {
                        colorSpaceList = new PdfCosDictionary();

                        resources[PdfNames.ColorSpace] = colorSpaceList;
                    }
                    // Overwrites any existing entry of the same name; for example, ID CS0 writes
                    // CS0, a space and the operator, then stores the object under CS0.
                    colorSpaceList[colorSpaceID] = colorSpace.CosObject;
                }
            }
        }
        #endregion
    }
}
