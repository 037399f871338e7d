/*
 * Builds a fixed set of spot colors as static properties, each one a new separation color made on
 * every read. A getter creates a PdfExponentialFunction and stores a four-entry C1 array in it. It
 * then creates a PdfSeparationColorSpace, sets that space's colorant from XmlFileSite.SaveToolbox
 * using an integer that belongs to this property alone, and attaches the function as the space's
 * tint transform. Finally it wraps the space in a new PdfPantoneColor. No state is shared between
 * getters or between reads, and nothing is cached, so every access allocates three new objects
 * that only the returned color refers to.
 */
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public partial class PdfPantoneColor : PdfSeparationColor
    {
        /// <summary>
        /// Each read returns a separate instance, so ReferenceEquals on two reads of PANTONE526 is
        /// false and a loop that reads it allocates on every pass. Keep the result in a local when
        /// it is used more than once.
        /// </summary>
        public static PdfPantoneColor PANTONE526
        {
            get
            {
                // A new function is made per read, so no two returned colors share a tint
                // transform object, and changing one color's function leaves every other color
                // untouched.
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // Under the PDF exponential (Type 2) rule C0 + x^N × (C1 − C0), input 1.0 yields
                // exactly C1 whatever C0 and N are, so at full tint this color outputs 0.76, 1,
                // 0.07 and 0. The long decimals are the double values of single-precision numbers:
                // 0.7599999904632568 is the float nearest 0.76.
                function.C1 = new double[] { 0.7599999904632568, 1, 0.07000000029802322, 0 };

                // The color space is also local and new, so the function above and the colorant
                // below belong to this one space only.
                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                // Each getter in this file passes an integer that no other getter passes. A block
                // copied to add a shade needs its own argument here as well as its own C1 values,
                // or it will share this call's argument.
                colorSpace.Colorant = XmlFileSite.SaveToolbox(255422);
                // Both the colorant and the tint transform are set before the space reaches the
                // PdfPantoneColor constructor, so the constructor is handed a space with both
                // already filled in.
                colorSpace.TintTransform = function;

                // Only the returned color holds a reference to this new space; the getter keeps
                // nothing after it returns.
                return new PdfPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Same construction as PANTONE526, with its own C1 array and its own SaveToolbox argument;
        /// the order of the steps is the same in every getter.
        /// </summary>
        public static PdfPantoneColor PANTONE527
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // With C1 = {0.73, 1, 0, 0}, a tint of 0.5 gives {0.365, 0.5, 0, 0} if the
                // function's exponent is 1 and its C0 is all zeros. A different exponent or
                // starting value moves that midpoint, but tint 1.0 still lands exactly on these
                // four values.
                function.C1 = new double[] { 0.7300000190734863, 1, 0, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                // The argument rises from 255422 in PANTONE526 to 255449 here, and it keeps rising
                // through the file, so each color has a value of its own.
                colorSpace.Colorant = XmlFileSite.SaveToolbox(255449);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE528
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // From PANTONE527 to PANTONE531 the third and fourth entries stay 0 while the
                // first two shrink, from {0.73, 1} down to {0.10, 0.20}. At full tint these shades
                // put progressively less into the first two components.
                function.C1 = new double[] { 0.4099999964237213, 0.550000011920929, 0, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255476);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE529
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // At tint 1.0 this color outputs 0.26 and 0.40 in the first two components and 0
                // in the others.
                function.C1 = new double[] { 0.25999999046325684, 0.4000000059604645, 0, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255503);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE530
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The second entry here, 0.31, is the same single-precision value that appears as
                // the fourth entry of PANTONE5425.
                function.C1 = new double[] { 0.18000000715255737, 0.3100000023841858, 0, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255530);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE531
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // These are the lowest values of the 526–531 run: full tint outputs 0.1 and 0.2,
                // and nothing in the last two components.
                function.C1 = new double[] { 0.10000000149011612, 0.20000000298023224, 0, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255557);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Four-digit names are separate properties and not aliases of the three-digit ones.
        /// PANTONE5255 builds its own function and space from its own numbers.
        /// </summary>
        public static PdfPantoneColor PANTONE5255
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // From PANTONE5255 to PANTONE5315 the pattern changes: the third entry stays 0 and
                // the fourth is nonzero, falling from 0.55 here to 0.05 in PANTONE5315 as the
                // first two entries fall too.
                function.C1 = new double[] { 1, 0.800000011920929, 0, 0.550000011920929 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255584);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5265
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // At full tint this color outputs 0.77, 0.70, 0 and 0.40. Here the first entry is
                // below 1, unlike the head of this run.
                function.C1 = new double[] { 0.7699999809265137, 0.699999988079071, 0, 0.4000000059604645 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255613);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5275
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // With exponent 1 and zero C0, a tint of 0.5 gives {0.30, 0.235, 0, 0.15} from
                // these values.
                function.C1 = new double[] { 0.6000000238418579, 0.4699999988079071, 0, 0.30000001192092896 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255642);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5285
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // A half tint under the same assumptions gives {0.155, 0.135, 0, 0.10}, which is
                // half of each C1 entry.
                function.C1 = new double[] { 0.3100000023841858, 0.27000001072883606, 0, 0.20000000298023224 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255671);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5295
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // Only the third entry is 0, so at full tint three of the four outputs are
                // nonzero.
                function.C1 = new double[] { 0.20000000298023224, 0.15000000596046448, 0, 0.10000000149011612 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255700);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5305
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The fourth entry, 0.06, is the float nearest 0.06 widened to double, which is
                // why it prints as 0.05999999865889549.
                function.C1 = new double[] { 0.14000000059604645, 0.10000000149011612, 0, 0.05999999865889549 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255729);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5315
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The first two entries are equal here, both 0.06, and the fourth is 0.05, so full
                // tint gives nearly the same amount in three components.
                function.C1 = new double[] { 0.05999999865889549, 0.05999999865889549, 0, 0.05000000074505806 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255758);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Starts a run whose C1 arrays carry nonzero third entries; the construction steps are
        /// unchanged.
        /// </summary>
        public static PdfPantoneColor PANTONE532
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // PANTONE532, PANTONE533 and PANTONE534 are the only getters in this file whose C1
                // has no zero entry. Here full tint outputs 1, 0.8, 0.7 and 0.25.
                function.C1 = new double[] { 1, 0.800000011920929, 0.699999988079071, 0.25 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255787);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE533
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The first entry is 1 again, so at tint 1.0 the first component is driven to its
                // top value while the third and fourth fall from PANTONE532's levels.
                function.C1 = new double[] { 1, 0.8299999833106995, 0.46000000834465027, 0.12999999523162842 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255814);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE534
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The fourth entry drops to 0.05 here; one step further, PANTONE535 reaches 0.
                function.C1 = new double[] { 1, 0.800000011920929, 0.30000001192092896, 0.05000000074505806 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255841);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE535
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // From PANTONE535 to PANTONE538 the fourth entry is 0 and the first three fall
                // together, ending at {0.12, 0.07, 0.02, 0}.
                function.C1 = new double[] { 0.41999998688697815, 0.27000001072883606, 0.07000000029802322, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255868);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE536
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // A tint of 0.5 with exponent 1 and zero C0 gives {0.155, 0.10, 0.025, 0}.
                function.C1 = new double[] { 0.3100000023841858, 0.20000000298023224, 0.05000000074505806, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255895);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE537
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The third entry, 0.03, is small, so even at full tint that component stays near
                // zero.
                function.C1 = new double[] { 0.2199999988079071, 0.11999999731779099, 0.029999999329447746, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255922);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE538
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // Last of the 535–538 run, with the smallest values of the four.
                function.C1 = new double[] { 0.11999999731779099, 0.07000000029802322, 0.019999999552965164, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255949);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE539
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // From PANTONE539 to PANTONE545 the third entry is 0. PANTONE539, PANTONE540 and
                // PANTONE541 start with 1, so full tint drives the first component to its top
                // value, while the fourth entry falls from 0.70 to 0.38.
                function.C1 = new double[] { 1, 0.49000000953674316, 0, 0.699999988079071 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(255976);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE540
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The second and fourth entries are equal here at 0.55, so they rise together for
                // any tint when C0 is all zeros.
                function.C1 = new double[] { 1, 0.550000011920929, 0, 0.550000011920929 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256003);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE541
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // At tint 1.0 this color outputs 1, 0.57, 0 and 0.38.
                function.C1 = new double[] { 1, 0.5699999928474426, 0, 0.3799999952316284 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256030);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE542
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The first entry drops below 1 here, to 0.62, and the fourth nearly vanishes at
                // 0.03.
                function.C1 = new double[] { 0.6200000047683716, 0.2199999988079071, 0, 0.029999999329447746 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256057);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE543
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // From here to PANTONE545 the fourth entry is 0 too, so only the first two
                // components are nonzero at full tint.
                function.C1 = new double[] { 0.4099999964237213, 0.10999999940395355, 0, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256084);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE544
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // With exponent 1 and zero C0, a tint of 0.5 gives {0.15, 0.03, 0, 0}.
                function.C1 = new double[] { 0.30000001192092896, 0.05999999865889549, 0, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256111);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE545
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // Lowest of the 539–545 run: full tint outputs 0.22 and 0.03 and zero elsewhere.
                function.C1 = new double[] { 0.2199999988079071, 0.029999999329447746, 0, 0 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256138);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Four-digit names resume here, each again a separate getter with its own numbers.
        /// </summary>
        public static PdfPantoneColor PANTONE5395
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // From PANTONE5395 to PANTONE5455 the third entry is 0 and the fourth is large,
                // starting at 0.76 here and falling to 0.09.
                function.C1 = new double[] { 1, 0.4399999976158142, 0, 0.7599999904632568 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256165);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5405
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // At full tint this color outputs 0.58, 0.17, 0 and 0.46.
                function.C1 = new double[] { 0.5799999833106995, 0.17000000178813934, 0, 0.46000000834465027 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256194);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5415
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // A half tint with exponent 1 and zero C0 gives {0.21, 0.04, 0, 0.20}.
                function.C1 = new double[] { 0.41999998688697815, 0.07999999821186066, 0, 0.4000000059604645 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256223);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5425
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The fourth entry, 0.31, is now larger than the first, 0.30, the reverse of the
                // earlier entries in this run.
                function.C1 = new double[] { 0.30000001192092896, 0.03999999910593033, 0, 0.3100000023841858 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256252);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5435
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The second entry, 0.03, uses the same single-precision value as PANTONE537's
                // third entry.
                function.C1 = new double[] { 0.12999999523162842, 0.029999999329447746, 0, 0.17000000178813934 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256281);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5445
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The second entry is 0.01, so at any tint that component stays close to zero.
                function.C1 = new double[] { 0.07999999821186066, 0.009999999776482582, 0, 0.12999999523162842 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256310);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5455
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The second and third entries are both 0, so at full tint only the first and
                // fourth outputs are nonzero.
                function.C1 = new double[] { 0.05999999865889549, 0, 0, 0.09000000357627869 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256339);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Begins another three-digit run; the getter body is still the same four steps.
        /// </summary>
        public static PdfPantoneColor PANTONE546
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // From PANTONE546 to PANTONE552 the third entry is 0. The first entry here is 0.95
                // rather than 1, and the fourth is 0.83, the second largest in the file.
                function.C1 = new double[] { 0.949999988079071, 0.09000000357627869, 0, 0.8299999833106995 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256368);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE547
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // At tint 1.0 this color outputs 1, 0.19, 0 and 0.75.
                function.C1 = new double[] { 1, 0.1899999976158142, 0, 0.75 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256395);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE548
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The fourth entry falls to 0.64 while the second rises slightly to 0.24 compared
                // with PANTONE547.
                function.C1 = new double[] { 1, 0.23999999463558197, 0, 0.6399999856948853 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256422);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE549
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // With exponent 1 and zero C0, a tint of 0.5 gives {0.26, 0.03, 0, 0.125}.
                function.C1 = new double[] { 0.5199999809265137, 0.05999999865889549, 0, 0.25 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256449);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE550
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The fourth entry here, 0.19, uses the same single-precision value as the second
                // entry of PANTONE547.
                function.C1 = new double[] { 0.3799999952316284, 0.03999999910593033, 0, 0.1899999976158142 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256476);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE551
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // At full tint this color outputs 0.27, 0.03, 0 and 0.13.
                function.C1 = new double[] { 0.27000001072883606, 0.029999999329447746, 0, 0.12999999523162842 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256503);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE552
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // As in PANTONE5455, the second and third entries are both 0, so only the first
                // and fourth outputs can be nonzero at full tint.
                function.C1 = new double[] { 0.15000000596046448, 0, 0, 0.09000000357627869 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256530);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Starts the last group of four-digit names, which uses a different zero pattern.
        /// </summary>
        public static PdfPantoneColor PANTONE5463
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // From PANTONE5463 to the end of the file the second entry is 0 and the third is
                // nonzero, the reverse of the PANTONE5255 and PANTONE5395 runs.
                function.C1 = new double[] { 1, 0, 0.18000000715255737, 0.8299999833106995 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256557);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5473
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // At full tint this color outputs 0.82, 0, 0.28 and 0.52.
                function.C1 = new double[] { 0.8199999928474426, 0, 0.2800000011920929, 0.5199999809265137 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256586);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5483
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // A tint of 0.5 with exponent 1 and zero C0 gives {0.31, 0, 0.105, 0.155}.
                function.C1 = new double[] { 0.6200000047683716, 0, 0.20999999344348907, 0.3100000023841858 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256615);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5493
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The fourth entry, 0.21, is the same value as the third entry of PANTONE5483.
                function.C1 = new double[] { 0.4300000071525574, 0, 0.14000000059604645, 0.20999999344348907 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256644);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5503
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // At tint 1.0 this color outputs 0.29, 0, 0.10 and 0.14.
                function.C1 = new double[] { 0.28999999165534973, 0, 0.10000000149011612, 0.14000000059604645 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256673);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5513
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The fourth entry here, 0.05, is smaller than the third, 0.07.
                function.C1 = new double[] { 0.18000000715255737, 0, 0.07000000029802322, 0.05000000074505806 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256702);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5523
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // Lowest of the 5463–5523 run: full tint outputs 0.11, 0, 0.05 and 0.03.
                function.C1 = new double[] { 0.10999999940395355, 0, 0.05000000074505806, 0.029999999329447746 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256731);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5467
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The fourth entry, 0.94, is the largest fourth entry in the file, and the first
                // entry is 1, so at full tint two components are near their top values.
                function.C1 = new double[] { 1, 0, 0.33000001311302185, 0.9399999976158142 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256760);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5477
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // With exponent 1 and zero C0, a tint of 0.5 gives {0.275, 0, 0.135, 0.365}.
                function.C1 = new double[] { 0.550000011920929, 0, 0.27000001072883606, 0.7300000190734863 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256789);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5487
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // The fourth entry, 0.54, is larger than the first, 0.35, and this stays true in
                // PANTONE5497.
                function.C1 = new double[] { 0.3499999940395355, 0, 0.1599999964237213, 0.5400000214576721 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256818);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }

        public static PdfPantoneColor PANTONE5497
        {
            get
            {
                PdfExponentialFunction function = new PdfExponentialFunction(true);
                // This is the last getter. A new shade added after it needs its own getter with
                // its own C1 array and its own SaveToolbox argument, built in the same order:
                // function, then space, then colorant and tint transform, then the color.
                function.C1 = new double[] { 0.17000000178813934, 0, 0.09000000357627869, 0.36000001430511475 };

                PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();

                colorSpace.Colorant = XmlFileSite.SaveToolbox(256847);
                colorSpace.TintTransform = function;

                return new PdfPantoneColor(colorSpace);
            }
        }
    }
}
