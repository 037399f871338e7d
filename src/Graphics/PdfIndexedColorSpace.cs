/*
 * Resolves an indexed (palette) color space: each color is a single index into a byte lookup table
 * whose entries are colors in a base color space. The constructors build or repair the backing COS
 * array, and the properties read and write its elements in place. Init must run before either
 * conversion method, because ConvertToRgb and ConvertToDeviceColor only read two caches that Init
 * fills. One cache holds the table as RGB bytes; the other holds it as 0 to 1 doubles in the base
 * space or its alternate.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Backed by a four-element COS array: element 0 the Indexed name, 1 the base space, 2 the
    /// color count minus one, 3 the lookup table.
    /// </summary>
    public class PdfIndexedColorSpace : PdfColorSpace
    {
        /// <summary>
        /// Can differ from array element 1, because an ICC base is swapped for a device space in
        /// memory only.
        /// </summary>
        private PdfColorSpace m_BaseColorSpace;

        internal PdfIndexedColorSpace(PdfCosArray cosColorSpace)
            : base(cosColorSpace)
        {
            // Element 1 of a parsed array holds the base space, which is resolved into a color
            // space object.
            PdfCosObject baseColorSpace = cosColorSpace.PublishPane(1);

            m_BaseColorSpace = CreateFromCosColorSpace(baseColorSpace);

            // An ICC base whose alternate is Gray, Rgb or Cmyk is replaced by the plain device
            // space of that type, so later conversions use device formulas; any other alternate
            // keeps the ICC space.
            PdfIccColorSpace iccColorSpace = m_BaseColorSpace as PdfIccColorSpace;
            if (iccColorSpace != null)
            {
                switch (iccColorSpace.AlternateColorSpace.Type)
                {
                    case PdfColorSpaceType.Gray:
                        m_BaseColorSpace = new PdfGrayColorSpace();
                        break;
                    case PdfColorSpaceType.Rgb:
                        m_BaseColorSpace = new PdfRgbColorSpace();
                        break;
                    case PdfColorSpaceType.Cmyk:
                        m_BaseColorSpace = new PdfCmykColorSpace();
                        break;
                }
            }

            // The ColorTable getter casts element 3 to a stream, so a string table must be wrapped
            // here for that cast to succeed.
            PdfCosString hiVal = cosColorSpace.PublishPane(3) as PdfCosString;
            if (hiVal != null)
            {
                // Convert to PdfCosStream, while file was opened colorTable was incorrectly preprocessed as a string.
                PdfCosStream stream = new PdfCosStream();
                stream.Stream = hiVal.BinaryValue;

                cosColorSpace[3] = stream;
            }

            type = PdfColorSpaceType.Indexed;
        }

        /// <summary>
        /// Initializes a new instance of the PdfIndexedColorSpace class.
        /// </summary>
        public PdfIndexedColorSpace()
            : base(new PdfCosArray())
        {
            // Builds the array in index order: name, base, count minus one, table.
            this.ColorSpace.Add(PdfNames.Indexed);

            m_BaseColorSpace = new PdfRgbColorSpace();
            this.ColorSpace.Add(m_BaseColorSpace.CosObject);
            // A stored 0 means one color, since ColorCount adds one.
            this.ColorSpace.Add(new PdfCosNumber(0));

            // Three zero bytes form the single RGB entry, which is black.
            PdfCosStream colorTable = new PdfCosStream();
            colorTable.Stream = new byte[3];

            this.ColorSpace.Add(colorTable);

            type = PdfColorSpaceType.Indexed;
        }

        internal PdfCosArray ColorSpace
        {
            get
            {
                return CosObject as PdfCosArray;
            }
        }

        #region Public API

        public PdfColorSpace BaseColorSpace
        {
            get
            {
                return m_BaseColorSpace;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Base color space can not be null.");
                }

                m_BaseColorSpace = value;

                // Writes the new base into element 1 so the COS array matches the in-memory base.
                this.ColorSpace[1] = m_BaseColorSpace.CosObject;
            }
        }

        public int ColorCount
        {
            get
            {
                // Element 2 stores the count minus one, so a stored 255 reads back as 256 colors.
                return this.ColorSpace.GetElementAsInteger(2) + 1;
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value", "Color count can not be less or equal to 0.");
                }
                else
                {
                    // Example: setting 16 stores 15.
                    this.ColorSpace[2] = new PdfCosNumber(value - 1);
                }
            }
        }

        public byte[] ColorTable
        {
            get
            {
                PdfCosStream stream = this.ColorSpace[3] as PdfCosStream;

                // Returns a copy of the decoded block stream's bytes.
                var codec = stream.DecodedStream as PdfBlockStream;
                return codec.ToArray();
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Color table can not be null.");
                }

                PdfCosStream stream = this.ColorSpace[3] as PdfCosStream;
                // Removing the Filter entry marks the new bytes as unencoded, so no earlier filter
                // is applied to them when they are decoded.
                stream[PdfNames.Filter] = null;
                stream.Stream = value;
            }
        }
        #endregion

        #region Internal stuff

        /// <summary>
        /// The lookup table as RGB bytes, three per color, read by ConvertToRgb.
        /// </summary>
        private byte[] m_ColorTableCache;
        /// <summary>
        /// The lookup table as 0 to 1 doubles, GetCachedColorComponentCount values per color, read
        /// by ConvertToDeviceColor.
        /// </summary>
        private double[] m_ColorValueTableCache;

        internal byte[] ColorTableCache
        {
            get { return m_ColorTableCache; }
        }

        internal double[] ColorValueTableCache
        {
            get { return m_ColorValueTableCache; }
        }

        /// <summary>
        /// The number of values each colour table entry takes in the value cache: the alternate
        /// space's component count for a Separation or DeviceN base, else the base's own count.
        /// </summary>
        private int GetCachedColorComponentCount()
        {
            var separationColorSpace = m_BaseColorSpace as PdfSeparationColorSpace;
            if (separationColorSpace != null)
            {
                return separationColorSpace.AlternateColorSpace.ColorComponentCount;
            }

            var deviceNColorSpace = m_BaseColorSpace as PdfDeviceNColorSpace;
            // Because of the extra Type test, a PdfDeviceNColorSpace whose Type is not DeviceN
            // falls through and reports its own component count.
            if (deviceNColorSpace != null && m_BaseColorSpace.Type == PdfColorSpaceType.DeviceN)
            {
                return deviceNColorSpace.AlternateColorSpace.ColorComponentCount;
            }

            return m_BaseColorSpace.ColorComponentCount;
        }

        /// <summary>
        /// Caps the declared color count at the number of whole entries the table bytes hold.
        /// Example: ColorCount 256, 3 components and a 600-byte table give min(256, 200) = 200. A
        /// negative count becomes 0, and a component count of 0 skips the cap.
        /// </summary>
        private int GetTableColorCount(byte[] colorTable, int colorComponentsPerColor)
        {
            var colorCount = this.ColorCount;
            if (colorCount < 0)
            {
                colorCount = 0;
            }

            if (colorComponentsPerColor > 0)
            {
                colorCount = Math.Min(colorCount, colorTable.Length / colorComponentsPerColor);
            }

            return colorCount;
        }

        /// <summary>
        /// A color in this space is a single table index.
        /// </summary>
        public override int ColorComponentCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Device output is produced by the base space, so its device type is reported.
        /// </summary>
        internal override PdfColorSpaceType DeviceColorSpaceType
        {
            get
            {
                return m_BaseColorSpace.DeviceColorSpaceType;
            }
        }

        /// <summary>
        /// Generates cache.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Init()
        {
            // Builds the RGB byte cache once; later calls skip this branch while the cache is set.
            if (m_ColorTableCache == null)
            {
                var colorSpaceType = m_BaseColorSpace.Type;
                switch (colorSpaceType)
                {
                    case PdfColorSpaceType.Rgb:
                    case PdfColorSpaceType.CalRgb:
                        {
                            // An RGB table is already three bytes per color and is used as is,
                            // without trimming it to ColorCount.
                            m_ColorTableCache = this.ColorTable;
                        }
                        break;

                    case PdfColorSpaceType.Gray:
                    case PdfColorSpaceType.CalGray:
                        {
                            var grayArray = this.ColorTable;

                            // Each gray byte is copied into R, G and B. Example: a gray byte of
                            // 128 becomes 128, 128, 128.
                            m_ColorTableCache = new byte[grayArray.Length * 3];

                            for (var i = 0; i < grayArray.Length; i++)
                            {
                                m_ColorTableCache[i * 3] = grayArray[i];
                                m_ColorTableCache[i * 3 + 1] = grayArray[i];
                                m_ColorTableCache[i * 3 + 2] = grayArray[i];
                            }
                        }
                        break;

                    default:
                        {
                            var colorTable = this.ColorTable;
                            var colorComponentsPerColor = m_BaseColorSpace.ColorComponentCount;
                            var colorValues = new double[colorComponentsPerColor];

                            // Only whole entries up to ColorCount are converted, so a short table
                            // cannot be read past its end.
                            var colorCount = GetTableColorCount(colorTable, colorComponentsPerColor);
                            m_ColorTableCache = new byte[3 * colorCount];

                            for (var i = 0; i < colorCount; i++)
                            {
                                for (var j = 0; j < colorComponentsPerColor; j++)
                                {
                                    // Table bytes are scaled to 0 to 1 before they are handed to
                                    // the base space. Example: 255 becomes 1.0.
                                    colorValues[j] = (double)colorTable[i * colorComponentsPerColor + j] / 255.0;
                                }

                                // The base writes three RGB bytes at i * 3, filling entry i.
                                m_BaseColorSpace.ConvertToRgb(colorValues, 0, m_ColorTableCache, i * 3);
                            }
                        }
                        break;
                }
            }

            // Builds a table of 0 to 1 doubles in the base's alternate space for
            // ConvertToDeviceColor.
            if (m_ColorValueTableCache == null)
            {
                // Each branch returns, so only one layout is built, and none is rebuilt while this
                // cache is set.
                switch (m_BaseColorSpace.Type)
                {
                    case PdfColorSpaceType.Rgb:
                    case PdfColorSpaceType.CalRgb:
                        {
                            // Re-reads the table into the RGB cache, then scales every byte to 0
                            // to 1, so three doubles per color.
                            m_ColorTableCache = this.ColorTable;
                            m_ColorValueTableCache = new double[m_ColorTableCache.Length];

                            for (var i = 0; i < m_ColorTableCache.Length; i++)
                            {
                                m_ColorValueTableCache[i] = m_ColorTableCache[i] / 255.0;
                            }
                        }
                        return;

                    case PdfColorSpaceType.Gray:
                    case PdfColorSpaceType.CalGray:
                        {
                            var colorTable = this.ColorTable;
                            // Gray keeps one double per entry, which matches the component count
                            // of 1 that GetCachedColorComponentCount returns for a gray base.
                            m_ColorValueTableCache = new double[colorTable.Length];

                            for (var i = 0; i < colorTable.Length; i++)
                            {
                                m_ColorValueTableCache[i] = colorTable[i] / 255.0;
                            }
                        }
                        return;

                    case PdfColorSpaceType.DeviceN:
                        {
                            var colorTable = this.ColorTable;

                            var alternateColorSpace = m_BaseColorSpace as PdfDeviceNColorSpace;
                            // Each entry is widened from the DeviceN component count to its
                            // alternate's count, so the cache stride is the alternate's size.
                            var colorComponentsPerAlternateColor = alternateColorSpace.AlternateColorSpace.ColorComponentCount;
                            var colorComponentsPerColor = m_BaseColorSpace.ColorComponentCount;
                            var colorValues = new double[colorComponentsPerColor];
                            var colorCount = GetTableColorCount(colorTable, colorComponentsPerColor);

                            m_ColorValueTableCache = new double[colorComponentsPerAlternateColor * colorCount];

                            for (var i = 0; i < colorCount; i++)
                            {
                                for (var j = 0; j < colorComponentsPerColor; j++)
                                {
                                    colorValues[j] = (double)colorTable[i * colorComponentsPerColor + j] / 255.0;
                                }

                                // Entry i is written at i times the alternate's component count,
                                // the same stride ConvertToDeviceColor reads with.
                                m_BaseColorSpace.ConvertToDeviceColor(colorValues, 0,
                                                                                  m_ColorValueTableCache,
                                                                                  i * colorComponentsPerAlternateColor);
                            }
                        }
                        return;

                    case PdfColorSpaceType.Cmyk:
                    default:
                        {
                            var colorTable = this.ColorTable;

                            // Uses the same stride that ConvertToDeviceColor reads with, so writes
                            // and reads line up for every base type.
                            var colorComponentsPerAlternateColor = GetCachedColorComponentCount();
                            var colorComponentsPerColor = m_BaseColorSpace.ColorComponentCount;
                            var colorValues = new double[colorComponentsPerColor];
                            var colorCount = GetTableColorCount(colorTable, colorComponentsPerColor);

                            m_ColorValueTableCache = new double[colorComponentsPerAlternateColor * colorCount];

                            for (var i = 0; i < colorCount; i++)
                            {
                                for (var j = 0; j < colorComponentsPerColor; j++)
                                {
                                    colorValues[j] = (double)colorTable[i * colorComponentsPerColor + j] / 255.0;
                                }

                                m_BaseColorSpace.ConvertToDeviceColor(colorValues, 0,
                                                                                  m_ColorValueTableCache,
                                                                                  i * colorComponentsPerAlternateColor);
                            }
                        }
                        return;

                }

            }
        }

        /// <summary>
        /// Converts color from indexed color space to RGB.
        /// </summary>
        /// <param name="color">Color value to convert.</param>
        /// <param name="colorOffset">Offset in color array.</param>
        /// <param name="rgb">Destination array value.</param>
        /// <param name="rgbOffset">Offset in destination array.</param>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public override void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset)
        {
            // The cast applies before the multiply, so a fractional index truncates. Example: 2.7
            // becomes index 2 and byte offset 6.
            var colorIndex = (int)color[colorOffset] * 3;
            // Requires all three bytes from colorIndex to exist. An index outside the table leaves
            // the destination bytes unchanged.
            if (colorIndex >= 0 && colorIndex < m_ColorTableCache.Length - 2)
            {
                rgb[rgbOffset] = m_ColorTableCache[colorIndex];
                rgb[rgbOffset + 1] = m_ColorTableCache[colorIndex + 1];
                rgb[rgbOffset + 2] = m_ColorTableCache[colorIndex + 2];
            }
        }

        internal override void ConvertToDeviceColor(double[] colorValues, int colorValueIndex, double[] destination, int index)
        {
            var colorTableIndex = (int)colorValues[colorValueIndex];
            var colorComponents = GetCachedColorComponentCount();

            // The product is taken as a long so a huge index cannot overflow int and pass the
            // check. Example: 3 components and index 4 need 15 values in the cache. Out-of-range
            // or negative indices write nothing.
            if (colorTableIndex < 0 ||
                (long)colorComponents * colorTableIndex + colorComponents > m_ColorValueTableCache.Length)
            {
                return;
            }

            for (var i = 0; i < colorComponents; i++)
            {
                destination[index + i] = m_ColorValueTableCache[colorComponents * colorTableIndex + i];
            }
        }

        internal override PdfColor CreateColor(double[] dataSource)
        {
            PdfIndexedColor result = new PdfIndexedColor(this);
            // The source value is truncated to an integer index.
            result.ColorIndex = (int)dataSource[0];

            return result;
        }
        #endregion
    }
}
