/*
 * Wraps the COS dictionary of a 3D background, either built with defaults or taken from an
 * existing one, and exposes its color and extend flag as typed properties. Every property reads
 * and writes that dictionary directly and caches nothing. Changes made through CosDictionary or
 * through another wrapper of the same dictionary therefore show at once.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents 3D background
    /// </summary>
    public class Pdf3DBackground
    {

        #region Private Fields

        private PdfCosDictionary dictionary;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Creates a new instance of Pdf3DBackground.
        /// </summary>
        public Pdf3DBackground()
        {
            // The defaults give a solid-color background in DeviceRGB that is not extended, with
            // every component at 1; the Color getter reads that back as 255, 255, 255.
            dictionary = new PdfCosDictionaryContainer();
            dictionary[PdfNames.Subtype] = PdfNames.SC;
            dictionary[PdfNames.Type] = PdfNames._3DBG;
            dictionary[PdfNames.CS] = PdfNames.DeviceRGB;
            dictionary[PdfNames.EA] = new PdfCosBoolean(false);

            PdfCosArray color = new PdfCosArray(new double[] { 1, 1, 1 });
            dictionary[PdfNames.C] = color;
        }

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Takes the given dictionary as it is, with no keys added or checked, so getters fall back
        /// to their defaults or to null when keys are missing.
        /// </summary>
        internal Pdf3DBackground(PdfCosDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        #endregion

        #region Internal Properties

        internal PdfCosDictionary CosDictionary
        {
            get { return dictionary; }
            set { dictionary = value; }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets background color value.
        /// </summary>
        public PdfRgbColor Color
        {
            get
            {
                PdfRgbColor value = null;

                // Only a three-element array is converted; any other length, or a missing entry,
                // gives null.
                PdfCosArray color = dictionary[PdfNames.C] as PdfCosArray;
                if (color != null && color.Length == 3)
                {
                    // Maps a 0–1 component to a byte with rounding: 0.5 gives 0.5*255+0.5 = 128.0,
                    // so 128.
                    byte r = (byte)(color.GetElementAsNumber(0) * 255 + 0.5);
                    byte g = (byte)(color.GetElementAsNumber(1) * 255 + 0.5);
                    byte b = (byte)(color.GetElementAsNumber(2) * 255 + 0.5);
                    value = new PdfRgbColor(r, g, b);
                }

                return value;
            }
            set
            {
                // Null removes the color entry, after which the getter returns null.
                if (value != null)
                {
                    PdfCosArray color = new PdfCosArray();
                    color.Add(new PdfCosNumber(value.R / 255.0));
                    color.Add(new PdfCosNumber(value.G / 255.0));
                    color.Add(new PdfCosNumber(value.B / 255.0));

                    dictionary[PdfNames.C] = color;
                }
                else
                {
                    dictionary[PdfNames.C] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the background shall be drawn over the entire 
        /// the clipping volume (false) or only within the area of the annotation.
        /// </summary>
        public bool Extend
        {
            // A missing entry reads as false, the same value the public constructor writes.
            get { return dictionary.GetBooleanOrDefault("/EA", false); }
            set { dictionary[PdfNames.EA] = new PdfCosBoolean(value); }
        }

        #endregion

    }
}
