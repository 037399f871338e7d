/*
 * Wraps an output intent dictionary and exposes its S subtype, output condition strings and
 * destination profile as typed properties. The string properties read and write the dictionary
 * directly. The destination profile is held as a PdfIccColorSpace that the constructor builds from
 * the DestOutputProfile entry, and it is written back to the dictionary when replaced.
 */
using System;

namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents output intent in PDF document.
    /// </summary>
    public class PdfOutputIntent
    {
        // Output intent dictionary as stored in the PDF document.
        Core.Cos.PdfCosDictionary dictionary;
        /// <summary>
        /// Built by the constructor or assigned through DestinationOutputProfile; null when the
        /// dictionary has no profile dictionary.
        /// </summary>
        Graphics.PdfIccColorSpace colorSpace;


        /// <summary>
        /// Create output intent.
        /// </summary>
        public PdfOutputIntent()
            : this(new Mivoza.Pdf.Core.Cos.PdfCosDictionaryContainer())
        {

            // A new intent gets the OutputIntent type and a default identifier, so
            // OutputConditionIdentifier holds text from the start; its setter rejects null and
            // empty values.
            dictionary[Core.PdfNames.Type] = Mivoza.Pdf.Core.PdfNames.OutputIntent;
            OutputConditionIdentifier = Pcl.XmlFileSite.SaveToolbox(212184);
        }

        internal PdfOutputIntent(Mivoza.Pdf.Core.Cos.PdfCosDictionary dictionary)
        {

            this.dictionary = dictionary;

            Core.Cos.PdfCosDictionary destProfile = dictionary[Core.PdfNames.DestOutputProfile] as Core.Cos.PdfCosDictionary;
            if (destProfile != null)
            {

                // The profile is wrapped as a two-element array, ICCBased followed by the profile
                // dictionary, which is the form PdfIccColorSpace is built from. The
                // DestinationOutputProfile setter reads element 1 of that array back.
                Core.Cos.PdfCosArray objProfilPack = new Core.Cos.PdfCosArray();
                objProfilPack.Add(Core.PdfNames.ICCBased);
                objProfilPack.Add(destProfile);
                colorSpace = new Graphics.PdfIccColorSpace(objProfilPack);
            }

        }

        internal Core.Cos.PdfCosDictionary CosDictionary
        {

            get
            {

                return dictionary;
            }

            set
            {

                dictionary = value;
            }
        }

        /// <summary>
        /// Gets or sets output intent type.
        /// </summary>
        public PdfOutputIntentType Type
        {

            get
            {

                PdfOutputIntentType objIntentType = PdfOutputIntentType.Unknown;

                // A missing entry, or any string matching neither of the two comparisons, yields
                // Unknown.
                string tmp1 = dictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(1), "");

                if (tmp1 != null)
                {

                    if (tmp1 == Pcl.XmlFileSite.SaveToolbox(179594))
                    {

                        objIntentType = PdfOutputIntentType.PdfX;

                    }
                    else if (tmp1 == Pcl.XmlFileSite.SaveToolbox(179573))
                    {

                        objIntentType = PdfOutputIntentType.PdfA1;

                    }

                }

                return objIntentType;


            }


            set
            {

                // Unknown cannot be written and throws. PdfA1 and PdfX map to their S names, and
                // any other value leaves S unchanged.
                if (value == PdfOutputIntentType.Unknown)
                {

                    throw new ArgumentOutOfRangeException(Pcl.XmlFileSite.SaveToolbox(212049), Pcl.XmlFileSite.SaveToolbox(212058));

                }
                switch (value)
                {
                    case PdfOutputIntentType.PdfA1:
                        dictionary[Core.PdfNames.S] = Core.PdfNames.GTS_PDFA1;
                        break;

                    case PdfOutputIntentType.PdfX:
                        dictionary[Core.PdfNames.S] = Core.PdfNames.GTS_PDFX;
                        break;
                }
            }

        }

        /// <summary>
        /// Gets or sets output condition description.
        /// </summary>
        public string OutputCondition
        {

            get
            {

                // Returns null when the entry is missing; the setter stores a null value as null.
                return dictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(181341), (string)null);
            }

            set
            {

                if (value == null)
                {

                    dictionary[Core.PdfNames.OutputCondition] = null;

                }
                else
                {
                    dictionary[Core.PdfNames.OutputCondition] = new Core.Cos.PdfCosString(value);
                }
            }

        }

        /// <summary>
        /// Gets or sets output condition identifier.
        /// </summary>
        public string OutputConditionIdentifier
        {

            get
            {

                return dictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(181374), (string)null);
            }

            set
            {

                // Empty strings are rejected as well as null, both with ArgumentNullException, so
                // a value set here always has text.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException(Pcl.XmlFileSite.SaveToolbox(212133));
                }

                dictionary[Core.PdfNames.OutputConditionIdentifier] = new Core.Cos.PdfCosString(value);
            }

        }

        /// <summary>
        /// Gets or sets the source identification.
        /// </summary>
        public string RegistryName
        {

            get
            {

                return dictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(182250), (string)null);
            }

            set
            {

                if (value == null)
                {

                    dictionary[Core.PdfNames.RegistryName] = null;

                }
                else
                {
                    dictionary[Core.PdfNames.RegistryName] = new Core.Cos.PdfCosString(value);
                }
            }


        }


        /// <summary>
        /// Gets or sets a human readable string containing further information about output intent.
        /// </summary>
        public string Info
        {

            get
            {

                return dictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(180070), (string)null);
            }

            set
            {

                if (value == null)
                {

                    dictionary[Core.PdfNames.Info] = null;

                }
                else
                {
                    dictionary[Core.PdfNames.Info] = new Core.Cos.PdfCosString(value);
                }
            }

        }

        /// <summary>
        /// Gets or sets icc color space.
        /// </summary>
        public Graphics.PdfIccColorSpace DestinationOutputProfile
        {

            get
            {

                return colorSpace;
            }

            set
            {

                // The field is set first so the getter returns the new object. The dictionary
                // receives element 1 of the colour space's array, which holds the profile
                // dictionary when the array has the constructor's layout; null clears the entry.
                colorSpace = value;

                if (colorSpace == null)
                {

                    dictionary[Core.PdfNames.DestOutputProfile] = null;
                }
                else
                {

                    dictionary[Core.PdfNames.DestOutputProfile] = colorSpace.costArray[1];
                }
            }
        }

    }

}
