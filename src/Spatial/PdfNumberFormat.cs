/*
 * Wraps a number-format dictionary and maps each property to one entry of it. Reads go through
 * defaulting getters, so an absent entry gives a fixed fallback, and writes put new COS values
 * straight into the wrapped dictionary. Precision and Denominator both use the D entry, so
 * whichever is set last wins, and either getter returns that value.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Spatial
{
    public class PdfNumberFormat
    {
        private PdfCosDictionary cosDictionary;

        public PdfNumberFormat() { cosDictionary = new PdfCosDictionaryContainer(); cosDictionary[PdfNames.Type] = PdfNames.NumberFormat; }

        /// <summary>
        /// Uses the given dictionary as it is; no Type check is made.
        /// </summary>
        internal PdfNumberFormat(PdfCosDictionary numberFormatDictionary) { cosDictionary = numberFormatDictionary; }

        internal PdfCosDictionary CosDictionary { get { return cosDictionary; } }

        public string MeasureUnit
        {
            // Returns null when U is missing; the setter refuses null, so U cannot be cleared
            // through this property.
            get { return cosDictionary.GetStringOrDefault("/U", null); }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("MeasureUnit");

                cosDictionary[PdfNames.U] = new PdfCosString(value);
            }
        }

        public double ConversionFactor
        {
            // A missing C reads as 0.
            get { return cosDictionary.GetNumberOrDefault("/C", 0); }
            set { cosDictionary[PdfNames.C] = new PdfCosNumber(value); }
        }

        public PdfFractionDisplay FractionDisplay
        {
            get
            {
                PdfFractionDisplay fractionDisplay = PdfFractionDisplay.Decimal;

                // A missing F defaults to D, so it reads as Decimal; any unknown name also falls
                // through to Decimal.
                string format = cosDictionary.GetStringOrDefault("/F", "/D");
                switch (format)
                {
                    case "/F":
                        fractionDisplay = PdfFractionDisplay.Fraction;
                        break;
                    case "/R":
                        fractionDisplay = PdfFractionDisplay.Round;
                        break;
                    case "/T":
                        fractionDisplay = PdfFractionDisplay.Truncate;
                        break;
                }

                return fractionDisplay;
            }
            set
            {
                // Enum values outside these four cases leave F unchanged.
                switch (value)
                {
                    case PdfFractionDisplay.Decimal:
                        cosDictionary[PdfNames.F] = PdfNames.D;
                        break;
                    case PdfFractionDisplay.Fraction:
                        cosDictionary[PdfNames.F] = PdfNames.F;
                        break;
                    case PdfFractionDisplay.Round:
                        cosDictionary[PdfNames.F] = PdfNames.R;
                        break;
                    case PdfFractionDisplay.Truncate:
                        cosDictionary[PdfNames.F] = PdfNames.T;
                        break;
                }
            }
        }

        public int Precision
        {
            // Shares D with Denominator; -1 means D is absent.
            get { return cosDictionary.GetIntegerOrDefault("/D", -1); }
            set
            {
                // Only multiples of ten pass: 0, 100 and -10 are accepted, while 5 or 15 throws.
                if (value % 10 != 0)
                    throw new ArgumentOutOfRangeException("Precision");

                cosDictionary[PdfNames.D] = new PdfCosNumber(value);
            }
        }
        
        public int Denominator
        {
            get { return cosDictionary.GetIntegerOrDefault("/D", -1); }
            set
            {
                // Only zero is refused; negative values are written as given.
                if (value == 0)
                    throw new ArgumentOutOfRangeException("Denominator");

                cosDictionary[PdfNames.D] = new PdfCosNumber(value);
            }
        }

        public bool ReduceFraction
        {
            // A missing FD reads as false.
            get { return cosDictionary.GetBooleanOrDefault("/FD", false); }
            set { cosDictionary[PdfNames.FD] = value ? PdfCosBoolean.True : PdfCosBoolean.False; }
        }

        public string ThousandsSeparator
        {
            get { return cosDictionary.GetStringOrDefault("/RT", null); }
            set
            {
                // Null assigns null to RT instead of writing an empty string; the RD, PS and SS
                // setters below follow the same pattern.
                if (value != null)
                    cosDictionary[PdfNames.RT] = new PdfCosString(value);
                else
                    cosDictionary[PdfNames.RT] = null;
            }
        }

        public string DecimalSeparator
        {
            get { return cosDictionary.GetStringOrDefault("/RD", null); }
            set
            {
                if (value != null)
                    cosDictionary[PdfNames.RD] = new PdfCosString(value);
                else
                    cosDictionary[PdfNames.RD] = null;
            }
        }

        public string Prefix
        {
            get { return cosDictionary.GetStringOrDefault("/PS", null); }
            set
            {
                if (value != null)
                    cosDictionary[PdfNames.PS] = new PdfCosString(value);
                else
                    cosDictionary[PdfNames.PS] = null;
            }
        }

        public string Suffix
        {
            get { return cosDictionary.GetStringOrDefault("/SS", null); }
            set
            {
                if (value != null)
                    cosDictionary[PdfNames.SS] = new PdfCosString(value);
                else
                    cosDictionary[PdfNames.SS] = null;
            }
        }

        /// <summary>
        /// O holds the name P for a prefix or S for a suffix; a missing O reads as a suffix.
        /// </summary>
        public bool DisplayMeasureUnitAsPrefix
        {
            get { return cosDictionary.GetStringOrDefault(PdfNames.O, "") == PdfNames.P; }
            // False writes S instead of leaving O out, so the getter still returns false.
            set { cosDictionary[PdfNames.O] = value ? PdfNames.P : PdfNames.S; }
        }
    }
}
