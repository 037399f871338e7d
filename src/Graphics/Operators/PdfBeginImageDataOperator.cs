/*
 * Writes an inline image's parameters and raw sample bytes to a content stream. The two fields are
 * filled either by the constructor or by the properties, and WriteTo reads both: it emits each
 * dictionary entry as a key and value on its own line, writes the ID keyword itself instead of
 * calling base.WriteTo, and then copies the bytes unchanged. When no dictionary is set, WriteTo
 * writes nothing at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Core.Security;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the ID operator.
    /// </summary>
    public class PdfBeginImageDataOperator : PdfContentStreamOperator
    {
        #region fields
        /// <summary>
        /// Null until set; WriteTo uses it to decide whether to produce any output.
        /// </summary>
        private PdfCosDictionary imageDictionary;
        /// <summary>
        /// Must be non-null whenever imageDictionary is set, because WriteTo reads its Length
        /// without a check.
        /// </summary>
        private byte[] imageData;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of ID operator.
        /// </summary>
        public PdfBeginImageDataOperator()
            : base(PdfContentStreamOperatorType.BeginImageData)
        {

        }

        /// <summary>
        /// Initializes new instance of ID operator from the specified image dictionary and image data.
        /// </summary>
        /// <param name="imageDictionary">The image dictionary.</param>
        /// <param name="imageData">The image data.</param>
        public PdfBeginImageDataOperator(PdfCosDictionary imageDictionary, byte[] imageData)
            : base(PdfContentStreamOperatorType.BeginImageData)
        {
            this.imageDictionary = imageDictionary;
            this.imageData = imageData;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets image dictionary.
        /// </summary>
        public PdfCosDictionary ImageDictionary
        {
            get
            {
                return imageDictionary;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                imageDictionary = value;
            }
        }

        /// <summary>
        /// Gets or sets an image data.
        /// </summary>
        public byte[] ImageData
        {
            get
            {
                return imageData;
            }
            // Unlike ImageDictionary, this property accepts null.
            set
            {
                imageData = value;
            }
        }
        #endregion
        #region methods
        internal override void WriteTo(Stream stream)
        {
            if ((object)imageDictionary != null)
            {
                stream.WriteByte((byte)10);

                // One serializer is created per call and reused for every value that is not
                // written as a reference.
                MenuItemConverter serializer = new MenuItemConverter(0, stream, new RegistryTable(), false);

                foreach (KeyValuePair<PdfCosName, PdfCosObject> entry in imageDictionary.DisposeMemory)
                {
                    TreeNodeSerializer.WriteString(stream, entry.Key.Value);

                    stream.WriteByte((byte)32);

                    // Values that are PdfCosDictionaryContainer instances are written as indirect
                    // references, for example object number 12 becomes 12 0 R, with the generation
                    // always 0.
                    PdfCosDictionaryContainer container = entry.Value as PdfCosDictionaryContainer;

                    if (container != null)
                    {
                        TreeNodeSerializer.WriteIntegers(stream, new long[] { container.ObjectNumber });

                        TreeNodeSerializer.WriteString(stream, " 0 R");
                    }
                    else
                    {
                        entry.Value.Write(serializer, 0);
                    }
                    stream.WriteByte((byte)10);
                }

                // Each entry already ends with a line feed, so this extra one leaves an empty line
                // before the ID keyword.
                stream.WriteByte((byte)10);

                TreeNodeSerializer.WriteString(stream, "ID ");

                // The whole array is copied verbatim, with no encoding and no length prefix.
                stream.Write(imageData, 0, imageData.Length);

                stream.WriteByte((byte)10);
            }
        }
        #endregion
    }
}
