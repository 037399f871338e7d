/*
 * Static properties on this part of PdfPantoneColor each build one named spot colour from scratch.
 * Each getter creates an exponential function and sets its C1 array to four component values. That
 * function becomes the TintTransform of a new PdfSeparationColorSpace whose Colorant is a name
 * taken from PdfNames. The color space is then passed to the PdfPantoneColor constructor. No field
 * is read or written, so the getters share no state, can be called in any order, and every read
 * returns a new object graph that later reads do not see changes to.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics
{
    public partial class PdfPantoneColor : PdfSeparationColor
    {
        #region Methods

        /// <summary>
        /// Pairs the PANTONE_7547_c colorant with a C1 whose fourth value, 0.94, is the largest
        /// fourth value set anywhere in this file; the first three values stay at or below 0.35.
        /// </summary>
        public static PdfPantoneColor PANTONE7547
        {
            get
            {
                // The same true argument is passed in every getter here, so any behaviour it
                // selects inside PdfExponentialFunction applies uniformly to all these colours.
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                // The literals carry an f suffix, so each is a float widened to double when
                // stored; 0.35f, for example, becomes 0.3499999940395355 rather than exactly 0.35.
                exponentialFunction.C1 = new double[] { 0.35f, 0.04f, 0f, 0.94f };

                // Only Colorant and TintTransform are set on the new color space; any other
                // setting keeps whatever the PdfSeparationColorSpace constructor gives it.
                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                // The colorant name is the only link between the colour and its ink, so it must
                // carry the same digits as the property, as PANTONE_7547_c does for PANTONE7547.
                separationColorSpace.Colorant = PdfNames.PANTONE_7547_c;
                separationColorSpace.TintTransform = exponentialFunction;

                // A new PdfPantoneColor is built on each read, so two reads of PANTONE7547 give
                // distinct instances with matching data, and changing one leaves the other
                // untouched.
                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE801 puts nearly all its weight in the first component: C1 is 0.9, 0.05, 0.05, 0.
        /// </summary>
        public static PdfPantoneColor PANTONE801
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                // Edits to these four values change only this colour, because the array is created
                // inside the getter and is not shared with any other property.
                exponentialFunction.C1 = new double[] { 0.9f, 0.05f, 0.05f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_801_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }


        /// <summary>
        /// PANTONE802 has two nonzero components, 0.35 in the first position and 0.6 in the third,
        /// with the second and fourth left at zero.
        /// </summary>
        public static PdfPantoneColor PANTONE802
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.35f, 0f, 0.6f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_802_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }


        /// <summary>
        /// PANTONE803 sets only the third component, to 0.7, and leaves the other three at zero.
        /// </summary>
        public static PdfPantoneColor PANTONE803
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0f, 0.7f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_803_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE804 differs from PANTONE810 in the second component alone: 0.2 here against 0.1
        /// there, with 0.35 in the third position of both.
        /// </summary>
        public static PdfPantoneColor PANTONE804
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0.2f, 0.35f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_804_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE805 carries 0.4 and 0.25 in the second and third components; PANTONE811 keeps the
        /// same third value but lowers the second to 0.25.
        /// </summary>
        public static PdfPantoneColor PANTONE805
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0.4f, 0.25f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_805_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE806 uses the second component only, at 0.5; PANTONE813 follows the same pattern
        /// at the higher value 0.7.
        /// </summary>
        public static PdfPantoneColor PANTONE806
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0.5f, 0f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_806_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE807 combines 0.15 in the first component with 0.75 in the second, and leaves the
        /// third and fourth at zero.
        /// </summary>
        public static PdfPantoneColor PANTONE807
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.15f, 0.75f, 0f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_807_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE808 sets the first component to 0.8 and the third to 0.4, leaving the second and
        /// fourth at zero.
        /// </summary>
        public static PdfPantoneColor PANTONE808
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.8f, 0f, 0.4f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_808_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE809 holds the only component in this file set to 1f, which widens to exactly 1.0
        /// as a double, unlike most of the other fractional literals.
        /// </summary>
        public static PdfPantoneColor PANTONE809
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.1f, 0f, 1f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_809_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE810 has 0.1 in the second component and 0.35 in the third; compare PANTONE804,
        /// which shares the third value.
        /// </summary>
        public static PdfPantoneColor PANTONE810
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0.1f, 0.35f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_810_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE811 gives its second and third components the same value, 0.25, and leaves the
        /// first and fourth at zero.
        /// </summary>
        public static PdfPantoneColor PANTONE811
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0.25f, 0.25f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_811_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE812 weights the second component at 0.5 and the third at 0.15, with zero in the
        /// first and fourth positions.
        /// </summary>
        public static PdfPantoneColor PANTONE812
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0.5f, 0.15f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_812_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE813 is a single-component colour with 0.7 in the second position, the same layout
        /// as PANTONE806 at a higher value.
        /// </summary>
        public static PdfPantoneColor PANTONE813
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0.7f, 0f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_813_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE814 mixes 0.55 in the first component with 0.6 in the second, leaving the third
        /// and fourth at zero.
        /// </summary>
        public static PdfPantoneColor PANTONE814
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.55f, 0.6f, 0f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_814_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE871 is one of three colours in the 87x run, with PANTONE872 and PANTONE873, whose
        /// four components are all nonzero: 0.2, 0.25, 0.6, 0.25.
        /// </summary>
        public static PdfPantoneColor PANTONE871
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.2f, 0.25f, 0.6f, 0.25f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_871_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }


        /// <summary>
        /// PANTONE872 has 0.2, 0.3, 0.7 and 0.15, a lower fourth value and a higher third value
        /// than PANTONE871.
        /// </summary>
        public static PdfPantoneColor PANTONE872
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.2f, 0.3f, 0.7f, 0.15f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_872_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE873 has 0.3, 0.3, 0.6 and 0.1, the smallest fourth value among the all-nonzero
        /// 87x colours.
        /// </summary>
        public static PdfPantoneColor PANTONE873
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.3f, 0.3f, 0.6f, 0.1f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_873_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE874 drops the first component to zero and keeps 0.2, 0.5 and 0.3 in the remaining
        /// three positions.
        /// </summary>
        public static PdfPantoneColor PANTONE874
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0.2f, 0.5f, 0.3f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_874_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE875 leaves the fourth component at zero and uses 0.3, 0.4 and 0.7 in the first
        /// three positions.
        /// </summary>
        public static PdfPantoneColor PANTONE875
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.3f, 0.4f, 0.7f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_875_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE876 raises the second and third components of PANTONE875 to 0.5 and 0.85 and
        /// keeps the same first value, 0.3.
        /// </summary>
        public static PdfPantoneColor PANTONE876
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.3f, 0.5f, 0.85f, 0f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_876_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE877 sets only the fourth component, to 0.4, which makes it the one colour here
        /// whose sole nonzero value is in that position.
        /// </summary>
        public static PdfPantoneColor PANTONE877
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0f, 0f, 0.4f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_877_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE8003 sets all four components to nonzero values: 0.3, 0.25, 0.4 and 0.2.
        /// </summary>
        public static PdfPantoneColor PANTONE8003
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.3f, 0.25f, 0.4f, 0.2f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_8003_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE8021 leaves the first component at zero and uses 0.2, 0.3 and 0.25 for the
        /// others.
        /// </summary>
        public static PdfPantoneColor PANTONE8021
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0f, 0.2f, 0.3f, 0.25f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_8021_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE8062 uses 0.05, 0.35, 0.15 and 0.25, so all four components are nonzero and the
        /// second is the largest.
        /// </summary>
        public static PdfPantoneColor PANTONE8062
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.05f, 0.35f, 0.15f, 0.25f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_8062_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE8100 keeps every component at or below 0.2: 0.1, 0.15, 0.05 and 0.2.
        /// </summary>
        public static PdfPantoneColor PANTONE8100
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.1f, 0.15f, 0.05f, 0.2f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_8100_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE8201 sets the first and fourth components to 0.25 each and leaves the middle two
        /// at zero.
        /// </summary>
        public static PdfPantoneColor PANTONE8201
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.25f, 0f, 0f, 0.25f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_8201_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }
        /// <summary>
        /// PANTONE8281 shares zero in the second component and 0.25 in the fourth with PANTONE8201
        /// and PANTONE8321, and sets the first to 0.35 and the third to 0.2.
        /// </summary>
        public static PdfPantoneColor PANTONE8281
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                exponentialFunction.C1 = new double[] { 0.35f, 0f, 0.2f, 0.25f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_8281_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        /// <summary>
        /// PANTONE8321 has 0.2, 0, 0.3 and 0.25, and like every getter above it builds its
        /// function, color space and colour afresh on each read.
        /// </summary>
        public static PdfPantoneColor PANTONE8321
        {
            get
            {
                PdfExponentialFunction exponentialFunction = new PdfExponentialFunction(true);
                // Changing these values affects only this property, because each getter allocates
                // its own C1 array.
                exponentialFunction.C1 = new double[] { 0.2f, 0f, 0.3f, 0.25f };

                PdfSeparationColorSpace separationColorSpace = new PdfSeparationColorSpace();
                separationColorSpace.Colorant = PdfNames.PANTONE_8321_c;
                separationColorSpace.TintTransform = exponentialFunction;

                return new PdfPantoneColor(separationColorSpace);
            }
        }

        #endregion
    }

}
