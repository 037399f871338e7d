/*
 * Models a PDF sound annotation on top of two COS objects: the annotation dictionary inherited
 * from the base class, and a separate sound stream stored under its Sound key and held in the
 * stream field. Icon name, colors and the custom appearance are read from and written to the
 * annotation dictionary. Sampling rate, channel count, bit depth, encoding and payload bytes are
 * written to the sound stream. Both constructors make sure the sound stream exists before any
 * property is used, so the audio accessors can dereference it directly. Several setters call
 * BuildAppearance after changing a value that affects the drawn icon.
 */
using System;
using System.IO;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents sound annotation. Sound annotations ( PDF 1.2 ) represent sounds that are to be played when the annotation is activated. 
    /// The annotation behaves like a link annotation when it is activated but instead of highlighting a region and going to a destination it plays a sound.
    /// </summary>
    public class PdfSoundAnnotation : PdfMarkupAnnotation
    {
        #region private members

        // sound stream
        private PdfCosStream stream;

        #endregion

        #region constructors


        #region public PdfSoundAnnotation()

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSoundAnnotation"/> class.
        /// </summary>
        public PdfSoundAnnotation() 
        {
            // The icon name is stored as a PDF name, so the leading slash is added to the plain
            // constant; IconName later strips it again.
            this.cosDictionary[PdfNames.Subtype] = PdfNames.Sound;
            this.cosDictionary[PdfNames.Name] = new PdfCosName("/" + PdfSoundAnnotationName.Speaker);

            // The default rectangle is 20 by 20 units at the origin, and the default color is
            // black given as three RGB components.
            this.cosDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 20, 20 });
            this.cosDictionary[PdfNames.C] = new PdfCosArray(new double[] { 0, 0, 0 });

            // The sound stream is created and attached before any audio property can be set,
            // because those setters write into this.stream without checking for null.
            this.stream = new PdfCosStream();

            this.cosDictionary[PdfNames.Sound] = this.stream;
            this.stream[PdfNames.Type] = PdfNames.Sound;

            this.annotationType = PdfAnnotationType.Sound;

            // With these flags set, the icon keeps its size and orientation when the page is
            // zoomed or rotated, and it is included when printing.
            this.NoZoom = true;
            this.NoRotate = true;
            this.Print = true;

            // Called last, because the appearance is built from the name, rectangle and color
            // entries written above.
            BuildAppearance();
        }

        #endregion


        #region internal PdfSoundAnnotation(PdfCosDictionary self)

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSoundAnnotation"/> class.
        /// </summary>
        /// <param name="self">Instance of PdfCosDictionary associated with annotation.</param>
        internal PdfSoundAnnotation(PdfCosDictionary self)
            : base(self)
        {
            // Loading path: the existing dictionary is kept as-is, and only the sound stream
            // reference is resolved.
            this.annotationType = PdfAnnotationType.Sound;

            // The "as" cast yields null both when the Sound entry is missing and when it holds
            // something other than a stream; both cases fall through to creating a fresh stream.
            this.stream = this.cosDictionary[PdfNames.Sound] as PdfCosStream;

            if (this.stream == null)
            {
                this.stream = new PdfCosStream();
                this.cosDictionary[PdfNames.Sound] = this.stream;
            }

            // Type is forced to Sound even on a loaded stream, matching what the public
            // constructor writes.
            this.stream[PdfNames.Type] = PdfNames.Sound;
        }

        #endregion


        #endregion


        #region public properties


        #region public string IconName

        /// <summary>
        /// Gets or sets the name of an icon that shall be used in displaying the annotation.
        /// </summary>
        public string IconName
        {
            get
            {
                // A missing Name entry falls back to "/", so after Substring(1) the getter returns
                // an empty string instead of throwing.
                string result = this.cosDictionary.GetKeyValueAsString(PdfNames.Name, "/");
                // Substring(1) removes the leading slash of the PDF name, and the rest is
                // unescaped so callers see the plain name.
                return DirectoryDictionary.UnescapeName(result.Substring(1));
            }
            set
            {
                // Null and empty values are both rejected with ArgumentNullException.
                if ((value == null) || (value == string.Empty))
                {
                    throw new ArgumentNullException("value");
                }

                // Compares against the current decoded name, so assigning the same name writes
                // nothing and does not rebuild the appearance.
                if (value != this.IconName)
                {
                    // Only the two standard names, Speaker and Microphone, are written unescaped
                    // and cause the icon appearance to be rebuilt.
                    if (PdfSoundAnnotationName.IsValidName(value))
                    {
                        this.cosDictionary[PdfNames.Name] = new PdfCosName("/" + value);
                        BuildAppearance();
                    }
                    else
                    {
                        // Any other name is escaped before storing so it forms a valid PDF name;
                        // the existing appearance stream is left unchanged for these names.
                        this.cosDictionary[PdfNames.Name] = new PdfCosName("/" + DirectoryDictionary.EscapeName(value));
                    }
                }
            }
        }

        #endregion


        #region public PdfColor InteriorColor


        /// <summary>
        /// Gets or sets the color of sound annotation icon.
        /// </summary>
        public PdfColor InteriorColor
        {
            get
            {
                PdfColor result = null;

                // The icon color lives in the annotation's C entry, which the public constructor
                // initialises to black.
                PdfCosArray array = this.cosDictionary[PdfNames.C] as PdfCosArray;

                if (array != null)
                {
                    double[] arrayValues = array.ListCommand();

                    // The number of components selects the color space: 1 gives gray, 3 gives RGB
                    // and 4 gives CMYK; any other length returns null.
                    switch (arrayValues.Length)
                    {
                        case 1:
                            result = new PdfGrayColor(arrayValues[0]);
                            break;

                        case 3:
                            // Each 0..1 component is scaled to a byte and rounded by adding 0.5
                            // before truncation, for example 0.5 gives 127.5 + 0.5 = 128.
                            result = new PdfRgbColor((byte)(255 * arrayValues[0] + 0.5), (byte)(255 * arrayValues[1] + 0.5), (byte)(255 * arrayValues[2] + 0.5));
                            break;

                        case 4:
                            result = new PdfCmykColor(arrayValues[0], arrayValues[1], arrayValues[2], arrayValues[3]);
                            break;
                    }
                }

                return result;
            }

            set
            {
                // Null is allowed here and clears the C entry, unlike OutlineColor, which rejects
                // null.
                if (value != null)
                {
                    // Only gray, RGB and CMYK can be stored, because the getter can rebuild a
                    // color only from 1, 3 or 4 components.
                    if ((value.ColorSpace.Type != PdfColorSpaceType.Gray) && (value.ColorSpace.Type != PdfColorSpaceType.Rgb) && (value.ColorSpace.Type != PdfColorSpaceType.Cmyk))
                    {
                        // unsupported color space.
                        throw new ArgumentOutOfRangeException("value", "Invalid argument 'value' - color can be only Gray, RGB or CMYK.");
                    }

                    double[] colorComponents = value.SplitCommand;
                    this.cosDictionary[PdfNames.C] = new PdfCosArray(colorComponents);
                }
                else
                {
                    // Assigning null clears the C entry, after which the getter returns null.
                    this.cosDictionary[PdfNames.C] = null;
                }

                // Rebuilds the icon in both branches, so clearing the color also refreshes the
                // drawing.
                BuildAppearance();
            }
        }

        #endregion


        #region public PdfColor OutlineColor


        /// <summary>
        /// Gets or sets the color of pop-up window title bar.
        /// </summary>
        public PdfColor OutlineColor
        {
            get
            {
                // Defaults to black when the TC entry is missing or has an unsupported length, so
                // this getter does not return null.
                PdfColor result = new PdfRgbColor(0, 0, 0);

                // Read from the TC entry of the annotation dictionary, which neither constructor
                // writes.
                PdfCosArray array = this.cosDictionary[PdfNames.TC] as PdfCosArray;

                if (array != null)
                {
                    double[] arrayValues = array.ListCommand();

                    switch (arrayValues.Length)
                    {
                        case 1:
                            result = new PdfGrayColor(arrayValues[0]);
                            break;

                        case 3:
                            result = new PdfRgbColor((byte)(255 * arrayValues[0] + 0.5), (byte)(255 * arrayValues[1] + 0.5), (byte)(255 * arrayValues[2] + 0.5));
                            break;

                        case 4:
                            result = new PdfCmykColor(arrayValues[0], arrayValues[1], arrayValues[2], arrayValues[3]);
                            break;
                    }
                }

                return result;
            }
            set
            {
                // Null is rejected because the getter already supplies black as the default.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if ((value.ColorSpace.Type != PdfColorSpaceType.Gray) && (value.ColorSpace.Type != PdfColorSpaceType.Rgb) && (value.ColorSpace.Type != PdfColorSpaceType.Cmyk))
                {
                    // unsupported color space.
                    throw new ArgumentOutOfRangeException("value", "Invalid argument 'value' - color can be only Gray, RGB or CMYK.");
                }

                double[] colorComponents = value.SplitCommand;
                this.cosDictionary[PdfNames.TC] = new PdfCosArray(colorComponents);
                // Unlike IconName, this setter rebuilds the appearance on every assignment, even
                // when the color is unchanged.
                BuildAppearance();
            }
        }

        #endregion


        #region override public PdfAnnotationAppearance NormalAppearance


        /// <summary>
        /// Gets or sets custom appearance for given annotation when it's in normal mode.
        /// </summary>
        public override PdfAnnotationAppearance NormalAppearance
        {
            get
            {
                return this.appearance;
            }

            set
            {
                // Only a reference change does anything, so assigning the same appearance object
                // again does not rewrite AP or Rect.
                if (this.appearance != value)
                {
                    this.appearance = value;

                    if (this.appearance != null)
                    {
                        // A new AP dictionary whose N entry is the custom appearance's content
                        // stream replaces any existing appearance dictionary, including other
                        // entries it held.
                        PdfCosDictionary appearanceDictionary = new PdfCosDictionary();
                        appearanceDictionary[PdfNames.N] = this.appearance.ContentStreamContainer;
                        this.cosDictionary[PdfNames.AP] = appearanceDictionary;

                        // Marks the appearance as custom, so code that checks this flag can tell
                        // it apart from the generated icon.
                        this.isStandardAppearance = false;

                        PdfVisualRectangle rect = VisualRectangle;

                        // The annotation's visual size follows the custom appearance's width and
                        // height.
                        if (rect != null)
                        {
                            rect.Width = this.appearance.Width;
                            rect.Height = this.appearance.Height;

                            // Converting to the stored Rect needs the owning page, so an
                            // annotation not yet on a page keeps its old Rect entry.
                            if (base.page != null)
                            {
                                PdfStandardRectangle bounds = AssemblyStack.ConvertVisualRectangleToStandardRectangle(rect, base.page);
                                this.cosDictionary[PdfNames.Rect] = bounds.Coordinates;
                            }
                        }
                    }
                    else
                    {
                        this.cosDictionary[PdfNames.AP] = null;
                    }
                }
            }
        }

        #endregion


        #region public double SamplingRate


        /// <summary>
        /// Gets or sets the sample rate, in samples per second.
        /// </summary>
        public double SamplingRate
        {
            get
            {
                // R is read from the sound stream, not the annotation dictionary; a missing entry
                // reads as 0.
                return this.stream.GetKeyValueAsNumber(PdfNames.R, 0);
            }

            set
            {
                // Negative rates are rejected, but 0 is accepted.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                this.stream[PdfNames.R] = new PdfCosNumber(value);
            }
        }

        #endregion


        #region public int SoundChannels


        /// <summary>
        /// Gets or sets number of sound channels.
        /// </summary>
        public int SoundChannels
        {
            get
            {
                // This C is the channel count in the sound stream, separate from the color C in
                // the annotation dictionary; a missing entry reads as 0.
                return this.stream.GetIntegerOrDefault(PdfNames.C, 0);
            }

            set
            {
                // At least one channel is required, so the getter's default of 0 cannot be
                // assigned back.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                this.stream[PdfNames.C] = new PdfCosNumber(value);
            }
        }

        #endregion


        #region public int BitsPerSample


        /// <summary>
        /// Gets or sets number of bits per sound sample.
        /// </summary>
        public int BitsPerSample
        {
            get
            {
                // A missing B entry reads as 0, although the setter only accepts values of 1 or
                // more.
                return this.stream.GetIntegerOrDefault(PdfNames.B, 0);
            }

            set
            {
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                this.stream[PdfNames.B] = new PdfCosNumber(value);
            }
        }

        #endregion


        #region public PdfSoundAnnotationDataEncoding SoundEncoding


        /// <summary>
        /// Gets or sets the sound encoding.
        /// </summary>
        public PdfSoundAnnotationDataEncoding SoundEncoding
        {
            get
            {
                PdfSoundAnnotationDataEncoding result = PdfSoundAnnotationDataEncoding.Raw;

                // A missing E entry reads as an empty string, which the switch below maps to Raw.
                string soundDataEncoding = this.stream.GetKeyValueAsString(PdfNames.E, "");

                // Matching is exact and case-sensitive, and any unknown name stays Raw because
                // result starts as Raw.
                switch (soundDataEncoding)
                {
                    case "":
                    case "/Raw":
                        result = PdfSoundAnnotationDataEncoding.Raw;
                        break;

                    case "/Signed":
                        result = PdfSoundAnnotationDataEncoding.Signed;
                        break;

                    case "/muLaw":
                        result = PdfSoundAnnotationDataEncoding.MuLaw;
                        break;

                    case "/ALaw":
                        result = PdfSoundAnnotationDataEncoding.ALaw;
                        break;
                }

                return result;
            }
            set
            {
                // Raw, and any value not listed below, is written as "/Raw", so E is always
                // written explicitly after a set.
                string soundEncoding = "/Raw";

                switch (value)
                {
                    case PdfSoundAnnotationDataEncoding.ALaw:
                        soundEncoding = "/ALaw";
                        break;

                    case PdfSoundAnnotationDataEncoding.Signed:
                        soundEncoding = "/Signed";
                        break;

                    case PdfSoundAnnotationDataEncoding.MuLaw:
                        soundEncoding = "/muLaw";
                        break;
                }

                // The name must match the getter's spellings exactly, including the lowercase
                // "muLaw", for a value to round-trip.
                this.stream[PdfNames.E] = new PdfCosName(soundEncoding);
            }
        }

        #endregion


        #region public byte[] SoundPayload


        /// <summary>
        /// Gets or sets sound data.
        /// </summary>
        public byte[] SoundPayload
        {
            get
            {
                // Returns the decoded bytes through the stream's DecodedStream, so callers get
                // uncompressed data even though the setter stores it Flate-compressed.
                PdfBlockStream decodedStream = this.stream.DecodedStream as PdfBlockStream;
                return decodedStream.ToArray();
            }
            set
            {
                // Null is rejected, but an empty array is accepted and stored as a compressed
                // empty payload.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // sound data.
                MemoryStream soundMemoryStream = new MemoryStream(value);

                // The raw bytes are Flate-compressed before storing, so the stream's
                // InternalStream holds the encoded form.
                this.stream.InternalStream = ClientList.CompressFlate(soundMemoryStream);
                // The Filter entry tells readers, and DecodedStream in the getter, to inflate the
                // data before use.
                this.stream[PdfNames.Filter] = PdfNames.FlateDecode;

                // dispose sound stream.
                soundMemoryStream.Dispose();
                // The memory stream is disposed only after CompressFlate has read it.
                soundMemoryStream = null;
            }
        }


        #endregion


        #endregion
    }
}
