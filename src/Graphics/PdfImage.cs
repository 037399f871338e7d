/*
 * Wraps PDF image objects around a COS stream: the image property setters write that stream's
 * dictionary entries directly and several getters read them back, so the stream is the state that
 * masks and alternates share with the image. The JPEG, JPEG 2000 and PNG loaders fill or replace
 * the stream from input bytes and take size, filter and colour space from the decoded header.
 * Masks produce the object that the image Mask setter stores under Mask or SMask: a colour mask
 * yields a range array, while stencil and soft masks take over and change a source image's stream.
 * Alternate images are dictionaries pointing at another image's stream, and their collection keeps
 * them in a parallel COS array that an image stores as Alternates.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Spatial;
using OpenJpeg;
namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Class PdfImageMask
    /// </summary>
    public abstract class PdfImageMask
    {
        public PdfImageMask()
        {
        }
        #region Internal Methods

        /// <summary>
        /// Gets PDF cos object value.
        /// </summary>
        internal abstract PdfCosObject GetCosObject();

        #endregion
    }

    /// <summary>
    /// Class PdfColorMask
    /// </summary>
    public class PdfColorMask : PdfImageMask
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfColorMask class.
        /// </summary>
        public PdfColorMask()
        {
            // Both ends default to the same white colour, so the default range holds just that one
            // colour.
            m_startColor = new PdfRgbColor(255, 255, 255);
            m_endColor = new PdfRgbColor(255, 255, 255);
        }

        /// <summary>
        /// Initializes a new instance of the PdfColorMask class.
        /// </summary>
        /// <param name="startColor">Start mask range value.</param>
        /// <param name="endColor">End mask range value.</param>
        public PdfColorMask(PdfColor startColor, PdfColor endColor)
        {
            // Either colour may be null; GetCosObject then returns null and the image Mask setter
            // writes no Mask entry.
            m_startColor = startColor;
            m_endColor = endColor;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the start mask range value.
        /// </summary>
        public PdfColor StartColor
        {
            get
            {
                return m_startColor;
            }
            set
            {
                m_startColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the end mask range value.
        /// </summary>
        public PdfColor EndColor
        {
            get
            {
                return m_endColor;
            }
            set
            {
                m_endColor = value;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Builds the colour key array for the Mask entry: for each component the start value and
        /// then the end value, so an RGB pair gives [r1 r2 g1 g2 b1 b2].
        /// </summary>
        internal override PdfCosObject GetCosObject()
        {
            PdfCosArray value = null;
            // Null is returned when either end is missing, which the image Mask setter treats as
            // no mask.
            if (m_startColor != null && m_endColor != null)
            {
                double[] startValue = m_startColor.SplitCommand;
                // RGB components are multiplied by 255 and rounded half up, so a component of 0.5
                // gives (int)(127.5 + 0.5) = 128; values from other colour spaces pass through
                // unchanged.
                if (m_startColor.ColorSpace.Type == PdfColorSpaceType.Rgb)
                {
                    startValue = new double[] { (int)(startValue[0] * 255 + 0.5), (int)(startValue[1] * 255 + 0.5), (int)(startValue[2] * 255 + 0.5) };
                }
                double[] endValue = m_endColor.SplitCommand;
                if (m_endColor.ColorSpace.Type == PdfColorSpaceType.Rgb)
                {
                    endValue = new double[] { (int)(endValue[0] * 255 + 0.5), (int)(endValue[1] * 255 + 0.5), (int)(endValue[2] * 255 + 0.5) };
                }
                value = new PdfCosArray();
                // If the two colours have different component counts, only the shared leading
                // components are written; a one-value start with a three-value end yields a single
                // pair.
                int minComponentsCount = Math.Min(startValue.Length, endValue.Length);
                for (int i = 0; i < minComponentsCount; i++)
                {
                    value.Add(new PdfCosNumber(startValue[i]));
                    value.Add(new PdfCosNumber(endValue[i]));
                }
            }
            return value;
        }

        #endregion

        #region Fields

        private PdfColor m_startColor;
        private PdfColor m_endColor;

        #endregion
    }

    /// <summary>
    /// Class PdfStencilMask
    /// </summary>
    public class PdfStencilMask : PdfImageMask
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfStencilMask class.
        /// </summary>
        protected PdfStencilMask()
        {
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfStencilMask class.
        /// </summary>
        /// <param name="sourceImage">Source graphics image object.</param>
        public PdfStencilMask(PdfImage sourceImage)
        {
            if (sourceImage == null)
            {
                throw new ArgumentNullException(nameof(sourceImage));
            }
            if (sourceImage.ColorSpace == null)
            {
                throw new ArgumentNullException(nameof(sourceImage));
            }
            // A stencil mask must have exactly one bit per pixel: a 1-bit gray image gives 1 × 1 =
            // 1 and passes, while an 8-bit gray image gives 8 and is rejected.
            if (sourceImage.BitsPerComponent * sourceImage.ColorSpace.ColorComponentCount != 1)
            {
                throw new ArgumentOutOfRangeException(nameof(sourceImage));
            }
            // The source image itself is changed: its colour space becomes gray and its stream is
            // flagged as an image mask, and the mask keeps that same stream object rather than a
            // new one.
            sourceImage.ColorSpace = new PdfGrayColorSpace();
            sourceImage.CosStream[PdfNames.ImageMask] = new PdfCosBoolean(true);
            maskObject = sourceImage.CosStream;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns the source image's stream, which the image Mask setter stores under Mask after
        /// flagging it as an image mask and removing its ColorSpace.
        /// </summary>
        internal override PdfCosObject GetCosObject()
        {
            return maskObject;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set by each constructor that takes an image; the protected constructor leaves it for a
        /// subclass to set.
        /// </summary>
        protected PdfCosStream maskObject;

        #endregion
    }

    /// <summary>
    /// Class PdfSoftMask
    /// </summary>
    public class PdfSoftMask : PdfStencilMask
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfSoftMask class.
        /// </summary>
        /// <param name="sourceImage">Source graphics image object.</param>
        public PdfSoftMask(PdfImage sourceImage)
        {
            if (sourceImage == null)
            {
                throw new ArgumentNullException(nameof(sourceImage));
            }
            if (sourceImage.ColorSpace == null)
            {
                throw new ArgumentNullException(nameof(sourceImage));
            }
            // A soft mask needs 8-bit single-component samples, so an 8-bit gray image passes
            // while an RGB or a 1-bit image is rejected.
            if (sourceImage.BitsPerComponent != 8 || sourceImage.ColorSpace.ColorComponentCount != 1)
            {
                throw new ArgumentOutOfRangeException(nameof(sourceImage));
            }
            // Unlike the stencil mask, no ImageMask flag is set here; the image Mask setter places
            // this stream under SMask because it tests for a soft mask first.
            sourceImage.ColorSpace = new PdfGrayColorSpace();
            maskObject = sourceImage.CosStream;
        }

        #endregion
    }

    /// <summary>
    /// Class PdfAlternateImage
    /// </summary>
    public class PdfAlternateImage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfAlternateImage class.
        /// </summary>
        /// <param name="image">Alternate image stream.</param>
        public PdfAlternateImage(PdfImage image)
        {
            // The dictionary is created before Image is assigned because the Image setter writes
            // its entry into it; a null image throws from that setter.
            m_alianObject = new PdfCosDictionary();
            this.Image = image;
        }

        #endregion

        #region Internal Properties

        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return m_alianObject;
            }
        }        

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the alternate image stream.
        /// </summary>
        public PdfImage Image
        {
            get
            {
                return m_image;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                m_image = value;
                // Keeps the dictionary's Image entry pointing at the current image's stream, so
                // replacing the image also updates the alternate's dictionary.
                m_alianObject[PdfNames.Image] = m_image.CosStream;
            }
        }

        /// <summary>
        /// Gets or sets the bool value that is indicating if the alternate image should take precedence over the base image when printing.
        /// </summary>
        public bool DefaultForPrinting
        {
            get
            {
                // Reads false when the entry is absent.
                return m_alianObject.GetKeyValueAsBool(PdfNames.DefaultForPrinting, false);
            }
            set
            {
                m_alianObject[PdfNames.DefaultForPrinting] = new PdfCosBoolean(value);
            }
        }

        #endregion

        #region Fields

        private PdfCosDictionary m_alianObject;
        private PdfImage m_image;

        #endregion
    }

    /// <summary>
    /// Represents read-only collection of alternates images.
    /// </summary>
    public class PdfAlternateImageCollection : Collection<PdfAlternateImage>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfAlternateImageCollection class.
        /// </summary>
        public PdfAlternateImageCollection()
        {
            // Parallel COS array holding each alternate's dictionary in the same order as the
            // list; an image stores this array as its Alternates entry.
            m_alianObject = new PdfCosArray();
        }

        #endregion
                
        #region Internal Properties

        internal PdfCosArray CosArray
        {
            get
            {
                return m_alianObject;
            }
        }

        #endregion

        #region Protected Methods

        protected override void InsertItem(int index, PdfAlternateImage alternateImage)
        {
            // An alternate whose dictionary is already in the array is skipped without error, so
            // adding the same object twice leaves one entry and keeps both lists the same length.
            if (m_alianObject.IndexOf(alternateImage.CosDictionary) == -1)
            {
                base.InsertItem(index, alternateImage);
                m_alianObject.Insert(index, alternateImage.CosDictionary);
            }
        }

        /// <summary>
        /// Replaces the item at the index in both the list and the array; no duplicate test is made
        /// here.
        /// </summary>
        protected override void SetItem(int index, PdfAlternateImage alternateImage)
        {
            base.SetItem(index, alternateImage);
            m_alianObject[index] = alternateImage.CosDictionary;
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal because afterwards the index refers to the following
            // item; its dictionary is then removed from the array.
            PdfAlternateImage alternateImage = base[index];
            base.RemoveItem(index);
            m_alianObject.Remove(alternateImage.CosDictionary);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            m_alianObject.Clear();
        }

        #endregion

        #region Fields

        private PdfCosArray m_alianObject;

        #endregion
    }

    /// <summary>
    /// Class PdfImage
    /// </summary>
    public class PdfImage
    {
        #region Constructors

        /// <summary>
        /// Each image starts with a new stream marked as an image subtype and an unknown format;
        /// the loaders either fill this stream or replace it through CosStream.
        /// </summary>
        internal PdfImage()
        {
            m_moduleObject = new PdfCosStream();
            m_moduleObject[PdfNames.Subtype] = PdfNames.Image;
            m_format = ImageFormatNumber.Unknown;
        }

        #endregion

        #region Internal Properties

        internal PdfCosStream CosStream
        {
            get
            {
                return m_moduleObject;
            }
            // Replacing the stream does not update cached members such as colorSpace, mask or
            // alternates; the PNG loader sets colorSpace itself after swapping the stream.
            set
            {
                m_moduleObject = value;
            }
        }

        /// <summary>
        /// Shares its storage with Orientation, so setting one overwrites the other.
        /// </summary>
        internal ImageFormatNumber ImageFormat
        {
            get
            {
                return m_format;
            }
            set
            {
                m_format = value;
            }
        }

        /// <summary>
        /// The orientation stored in the format value: a JPEG keeps its EXIF orientation there,
        /// and DrawImage draws an image directly only when this is Landscape.
        /// </summary>
        internal ImageOrientation Orientation
        {
            get
            {
                return (ImageOrientation)m_format;
            }
            set
            {
                m_format = (ImageFormatNumber)value;
            }
        }

        /// <summary>
        /// Width as displayed: the stored width when the format value is one of the four listed
        /// constants, otherwise the height, so any other value, such as an orientation stored by
        /// the JPEG loader, swaps the two sides.
        /// </summary>
        internal int OrientedWidth
        {
            get
            {
                if (m_format == ImageFormatNumber.Unknown ||
                    m_format == ImageFormatNumber.UnCompressed ||
                    m_format == ImageFormatNumber.Jpeg ||
                    m_format == ImageFormatNumber.Jpeg2000)
                {
                    return Width;
                }
                return Height;
            }
        }

        /// <summary>
        /// The counterpart of OrientedWidth: height for the listed formats, width for all others.
        /// </summary>
        internal int OrientedHeight
        {
            get
            {
                if (m_format == ImageFormatNumber.Unknown ||
                    m_format == ImageFormatNumber.UnCompressed ||
                    m_format == ImageFormatNumber.Jpeg ||
                    m_format == ImageFormatNumber.Jpeg2000)
                {
                    return Height;
                }
                return Width;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the PDF cos dictionary value.
        /// </summary>
        public PdfCosDictionary CosDictionary
        {
            // The stream is returned as its dictionary, so entries changed through it change the
            // image object itself.
            get
            {
                return m_moduleObject;
            }
        }

        /// <summary>
        /// Gets or sets with of the image.
        /// </summary>
        public virtual int Width
        {
            // Reads the Width entry, 0 when absent. The base setter ignores the value; the loader
            // types override it with a setter that requires a positive value.
            get
            {
                return m_moduleObject.GetIntegerOrDefault(PdfNames.Width, 0);
            }
            set
            {
                // no op
            }
        }

        /// <summary>
        /// Gets or sets height of the image.
        /// </summary>
        public virtual int Height
        {
            // Same pattern as Width, for the Height entry.
            get
            {
                return m_moduleObject.GetIntegerOrDefault(PdfNames.Height, 0);
            }
            set
            {
                // no op
            }
        }

        /// <summary>
        /// Gets or sets bool value that indicating if the image should to be interpolated when rendering.
        /// </summary>
        public bool Interpolate
        {
            get
            {
                // False when the entry is absent.
                return m_moduleObject.GetKeyValueAsBool(PdfNames.Interpolate, false);
            }
            set
            {
                m_moduleObject[PdfNames.Interpolate] = new PdfCosBoolean(value);
            }
        }

        /// <summary>
        /// Gets or sets image color space.
        /// </summary>
        public PdfColorSpace ColorSpace
        {
            get
            {
                return colorSpace;
            }
            // Keeps the field and the stream's ColorSpace entry in step; the getter returns the
            // field, not a value parsed from the stream.
            set
            {
                colorSpace = value;
                if (colorSpace != null)
                {
                    CosStream[PdfNames.ColorSpace] = colorSpace.ColorSpaceObject;
                }
                else
                {
                    CosStream[PdfNames.ColorSpace] = null;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the image pixel color bits number.
        /// </summary>
        public int BitsPerComponent
        {
            get
            {
                // Returns 0 when the entry is absent.
                return CosStream.GetIntegerOrDefault(PdfNames.BitsPerComponent, 0);
            }
            set
            {
                // Only the sample depths PDF allows for images are accepted: 1, 2, 4, 8 or 16.
                if (value != 1 && value != 2 && value != 4 && value != 8 && value != 16)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }
                CosStream[PdfNames.BitsPerComponent] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets the image mask.
        /// </summary>
        public PdfImageMask Mask
        {
            get
            {
                return m_mask;
            }
            set
            {
                // Both entries are cleared first, so switching between a soft mask and any other
                // mask, or setting null, leaves no stale entry behind.
                m_moduleObject[PdfNames.Mask] = null;
                m_moduleObject[PdfNames.SMask] = null;
                m_mask = value;
                if (m_mask != null)
                {
                    PdfCosObject maskObject = m_mask.GetCosObject();
                    if (maskObject != null)
                    {
                        // PdfSoftMask derives from PdfStencilMask, so it must be tested first;
                        // soft masks go under SMask and every other mask under Mask.
                        PdfSoftMask softMask = m_mask as PdfSoftMask;
                        if (softMask != null)
                        {
                            m_moduleObject[PdfNames.SMask] = maskObject;
                        }
                        else
                        {
                            // A stream used as a hard mask is flagged as an image mask and has its
                            // colour space entry cleared; a colour mask yields an array, which is
                            // stored as it is.
                            PdfCosStream maskObjectStream = maskObject as PdfCosStream;
                            if (maskObjectStream != null)
                            {
                                maskObjectStream[PdfNames.ImageMask] = new PdfCosBoolean(true);
                                maskObjectStream[PdfNames.ColorSpace] = null;
                            }
                            m_moduleObject[PdfNames.Mask] = maskObject;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the alternate images.
        /// </summary>
        public PdfAlternateImageCollection AlternateImages
        {
            get
            {
                return m_alternateImages;
            }
            set
            {
                // The collection's COS array is written under Alternates, and setting null writes
                // null for that key.
                m_alternateImages = value;
                if (m_alternateImages == null)
                {
                    m_moduleObject[PdfNames.Alternates] = null;
                }
                else
                {
                    m_moduleObject[PdfNames.Alternates] = m_alternateImages.CosArray;
                }
            }
        }

        /// <summary>
        /// Gets or sets the image measurement properties.
        /// </summary>
        public PdfMeasure Measure
        {
            get
            {
                return m_measure;
            }
            set
            {
                // Same pattern as AlternateImages: the wrapper is kept in the field and its
                // dictionary under the Measure key.
                m_measure = value;
                if (m_measure != null)
                {
                    m_moduleObject[PdfNames.Measure] = m_measure.CosDictionary;
                }
                else
                {
                    m_moduleObject[PdfNames.Measure] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the image point data measurement properties.
        /// </summary>
        public PdfPointData PointData
        {
            get
            {
                return m_pointData;
            }
            set
            {
                // Same pattern as Measure, using the PtData key.
                m_pointData = value;
                if (m_pointData != null)
                {
                    m_moduleObject[PdfNames.PtData] = m_pointData.CosDictionary;
                }
                else
                {
                    m_moduleObject[PdfNames.PtData] = null;
                }
            }
        }

        #endregion

        #region Fields
        
        private PdfCosStream m_moduleObject;
        private ImageFormatNumber m_format;
        /// <summary>
        /// Protected so loaders can set the cached colour space without the ColorSpace setter,
        /// which would rewrite the stream entry.
        /// </summary>
        protected PdfColorSpace colorSpace;
        private PdfImageMask m_mask;
        private PdfAlternateImageCollection m_alternateImages;
        private PdfMeasure m_measure;
        private PdfPointData m_pointData;

        #endregion
    }

    /// <summary>
    /// Class PdfJpeg2000Image
    /// </summary>
    public class PdfJpeg2000Image : PdfImage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfJpeg2000Image class.
        /// </summary>
        /// <param name="stream">Input JPEG2000 image bytes.</param>
        public PdfJpeg2000Image(Stream stream)
        {
            // The base constructor has already created the image stream that this loader fills.
            InitializeFromStream(stream);
        }

        private void InitializeFromStream(Stream stream)
        {
            #region Valuables

            // The whole input is copied into a block stream in 64 KiB reads until Read returns 0;
            // the input is not rewound first, so copying starts at its current position.
            byte[] buffer = new byte[65536];
            this.CosStream.InternalStream = new PdfBlockStream();

            int bytesRead = stream.Read(buffer, 0, buffer.Length);
            while (0 < bytesRead)
            {
                this.CosStream.InternalStream.Write(buffer, 0, bytesRead);
                bytesRead = stream.Read(buffer, 0, buffer.Length);
            }
            // The data stays in JPEG 2000 form, which describes its own colour space; the width
            // and height, which every image needs, are taken from its header.
            CosStream[PdfNames.Filter] = PdfNames.JPXDecode;
            // Rewinds the copied data so the header reader starts at its first byte.
            this.CosStream.InternalStream.Position = 0;
            JPXImage header = new ProjectToken().ReadHeader(this.CosStream.InternalStream);
            // These go through the overriding setters, so a header width or height of 0 or less
            // throws ArgumentOutOfRangeException.
            this.Width = header.Width;
            this.Height = header.Height;
            // Gives the image a distinct Name entry built from a new GUID, upper-cased and
            // prefixed with a slash.
            string imageIdentifier = Guid.NewGuid().ToString(XmlFileSite.SaveToolbox(33495)).ToUpper();
            CosStream[PdfNames.Name] = new PdfCosName("/" + imageIdentifier);

            #endregion
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets with of the image.
        /// </summary>
        public override int Width
        {
            get
            {
                return CosStream.GetIntegerOrDefault(PdfNames.Width, 0);
            }
            set
            {
                // Zero or negative sizes are rejected here, unlike the base setter, which ignores
                // any value.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(Width));
                }
                CosStream[PdfNames.Width] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets height of the image.
        /// </summary>
        public override int Height
        {
            get
            {
                return CosStream.GetIntegerOrDefault(PdfNames.Height, 0);
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(Height));
                }
                CosStream[PdfNames.Height] = new PdfCosNumber(value);
            }
        }

        #endregion
    }

    /// <summary>
    /// Class PdfJpegImage
    /// </summary>
    public class PdfJpegImage : PdfImage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfJpegImage class.
        /// </summary>
        /// <param name="stream">Input JPEG image bytes.</param>
        public PdfJpegImage(Stream stream)
        {
            InitializeFromStream(stream);
        }

        private void InitializeFromStream(Stream stream)
        {
            #region Valuables
            // Unlike the other loaders, this one replaces the base stream with a new one, so
            // Subtype has to be set again.
            this.CosStream = new PdfCosStream();
            this.CosStream[PdfNames.Subtype] = PdfNames.Image;
            // A PdfBlockStream input is used directly as the image data, without reading or
            // rewinding it; any other stream is copied in 64 KiB reads and then rewound.
            PdfBlockStream blockStream = stream as PdfBlockStream;
            if (blockStream != null)
            {
                this.CosStream.InternalStream = blockStream;
            }
            else
            {
                byte[] buffer = new byte[65536];
                this.CosStream.InternalStream = new PdfBlockStream();
                int bytesRead = stream.Read(buffer, 0, buffer.Length);
                while (0 < bytesRead)
                {
                    this.CosStream.InternalStream.Write(buffer, 0, bytesRead);
                    bytesRead = stream.Read(buffer, 0, buffer.Length);
                }
                this.CosStream.InternalStream.Position = 0;
            }
            
            this.CosStream[PdfNames.Filter] = PdfNames.DCTDecode;

            #endregion

            #region Valuables

            // Reads the JPEG header from the stored data to get the component count, size,
            // orientation and whether an Adobe marker is present.
            ControlStream jpeg = new ControlStream(this.CosStream.InternalStream);
            jpeg.ReadHeader();
            int defaultMinValue = 0;
            int defaultMaxValue = 1;
            // An Adobe-marked four-component JPEG holds inverted samples, so each decode range
            // becomes [1 0]: such a CMYK image gets [1 0 1 0 1 0 1 0], while a three-component
            // image gets [0 1 0 1 0 1].
            if (jpeg.HasAdobeMarker == true && jpeg.ComponentCount == 4)
            {
                defaultMinValue = 1;
                defaultMaxValue = 0;
            }
            PdfCosArray decodeArray = new PdfCosArray();
            for (int i = 0; i < jpeg.ComponentCount; i++)
            {
                decodeArray.Add(new PdfCosNumber(defaultMinValue));
                decodeArray.Add(new PdfCosNumber(defaultMaxValue));
            }
            this.CosStream[PdfNames.Decode] = decodeArray;
            // The orientation from the header goes into the format field, which OrientedWidth and
            // OrientedHeight compare against the format constants.
            this.ImageFormat = (ImageFormatNumber)jpeg.Orientation;
            this.Width = jpeg.Width;
            this.Height = jpeg.Height;
            // JPEG samples decoded by DCTDecode are 8 bits per component.
            this.CosStream[PdfNames.BitsPerComponent] = new PdfCosNumber(8);
            // Only 1, 3 and 4 components map to a colour space; any other count leaves ColorSpace
            // unset.
            switch (jpeg.ComponentCount)
            {
                case 1:
					ColorSpace = new PdfGrayColorSpace();
					break;
                case 3:
					ColorSpace = new PdfRgbColorSpace();
					break;
                case 4:
					ColorSpace = new PdfCmykColorSpace();
					break;
            }
            #endregion
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets with of the image.
        /// </summary>
        public override int Width
        {
            get
            {
                return CosStream.GetIntegerOrDefault(PdfNames.Width, 0);
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(Width));
                }
                CosStream[PdfNames.Width] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets height of the image.
        /// </summary>
        public override int Height
        {
            get
            {
                return CosStream.GetIntegerOrDefault(PdfNames.Height, 0);
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(Height));
                }
                CosStream[PdfNames.Height] = new PdfCosNumber(value);
            }
        }

        #endregion
    }

    /// <summary>
    /// Class PdfPngImage
    /// </summary>
    public class PdfPngImage : PdfImage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfPngImage class.
        /// </summary>
        /// <param name="stream">Input PNG image bytes.</param>
        public PdfPngImage(Stream stream)
        {
            InitializeFromStream(stream);
        }

        private void InitializeFromStream(Stream stream)
        {
            #region Valuables

            // The PNG decoder builds the complete image stream with its dictionary entries, and
            // that stream replaces the base one.
            ConnectionLayout pngDecoder = new ConnectionLayout();
            pngDecoder.ReadPng(stream);
            this.CosStream = pngDecoder.CreateImageStream();
            string imageIdentifier = Guid.NewGuid().ToString(XmlFileSite.SaveToolbox(33495)).ToUpper();
            CosStream[PdfNames.Name] = new PdfCosName("/" + imageIdentifier);
            // The cached colour space is rebuilt from the stream's ColorSpace entry and assigned
            // to the field rather than the property, so the entry written by the decoder stays as
            // it is.
            colorSpace = PdfColorSpace.CreateFromCosColorSpace(this.CosStream[PdfNames.ColorSpace]);

            #endregion
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets with of the image.
        /// </summary>
        public override int Width
        {
            get
            {
                return CosStream.GetIntegerOrDefault(PdfNames.Width, 0);
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(Width));
                }
                CosStream[PdfNames.Width] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets height of the image.
        /// </summary>
        public override int Height
        {
            get
            {
                return CosStream.GetIntegerOrDefault(PdfNames.Height, 0);
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(Height));
                }
                CosStream[PdfNames.Height] = new PdfCosNumber(value);
            }
        }

        #endregion
    }
}
