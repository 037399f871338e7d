/*
 * Wraps a PDF rich media parameters dictionary and exposes its FlashVars string. The parameterless
 * constructor builds a new dictionary with Type, Binding, Settings and FlashVars entries. The
 * other constructor adopts an existing dictionary as it is, so reads and writes go straight to it.
 */
using System;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Annotations;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Represents an rich media configuration dictionary resource.
    /// </summary>
    internal class RichMediaParamsResource
    {
        private PdfCosDictionary cosDictionary;

        #region .ctor...

        internal RichMediaParamsResource()
        {
            PdfCosDictionary settings = new PdfCosDictionary();
            // Settings starts as a dictionary whose only entry is a Length of 0.
            settings[PdfNames.Length] = (PdfCosObject)new PdfCosNumber(0d);

            this.cosDictionary = new PdfCosDictionaryContainer();
            this.cosDictionary[PdfNames.Type] = PdfNames.RichMediaParams;
            this.cosDictionary[PdfNames.Binding] = PdfNames.Background;
            this.cosDictionary[PdfNames.Settings] = settings;
            this.cosDictionary[PdfNames.FlashVars] = (PdfCosObject)new PdfCosString("");
        }

        internal RichMediaParamsResource(PdfCosDictionary cosDictionary)
        {
            this.cosDictionary = cosDictionary;
        }

        #endregion

        #region CosDictionary...

        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return this.cosDictionary;
            }
            // Replacing the dictionary redirects FlashVars reads and writes to the new one.
            set
            {
                this.cosDictionary = value;
            }
        }

        #endregion

        #region FlashVars...

        internal string FlashVars
        {
            get
            {
                // Gives an empty string when the entry is absent.
                return this.cosDictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(32238), "");
            }
            set
            {
                // Null is stored as an empty string, so the entry always holds a string.
                this.cosDictionary[PdfNames.FlashVars] = (PdfCosObject)new PdfCosString(value != null ? value : "");
            }
        }

        #endregion
    }
}
