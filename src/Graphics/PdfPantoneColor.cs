/*
 * Supplies a fixed set of spot colours as static properties, each building a separation colour
 * space on demand. Every getter follows the same path: it creates an exponential tint-transform
 * function and sets its four-value C1 array, creates a separation colour space, names its
 * colorant, attaches the function as the tint transform, and wraps the space in a new
 * PdfPantoneColor through the internal constructor, which hands it to the base separation colour.
 * Nothing is cached or shared between properties or between calls, so every read yields new,
 * independent objects. The properties differ only in the colorant string and the C1 values.
 */
namespace Mivoza.Pdf.Graphics
{
    using System.Linq;
    using Mivoza.Pdf.PdfFunctions;

    /// <summary>
    /// Represents special colors from the PANTONE palette.
    /// </summary>
    public partial class PdfPantoneColor : PdfSeparationColor
    {
        /// <summary>
        /// Initializes a new instance of the PdfPantoneColor class on the separation colour space
        /// of one shade.
        /// </summary>
        /// <param name="colorSpace">The separation colour space of the shade.</param>
        internal PdfPantoneColor(PdfSeparationColorSpace colorSpace)
            : base(colorSpace)
        {
        }

        #region PANTONE 124-154

        /// <summary>
        /// Gets PANTONE 124 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE124
        {
            // Everything is built anew on each read, so two reads of this property return two
            // separate instances, and changing one leaves the other untouched.
            get
            {
                // The function is held only in this local and then by the colour space below. It
                // is never stored in a static field, so no other property or call can reach it.
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // In a PDF exponential (Type 2) function, C1 is the output at input 1.0. A full
                // tint of this colour therefore evaluates to the four values as written, about 0,
                // 0.28, 1, 0.06. The length of the array sets how many output components the
                // transform yields.
                pdfExponentialFunction.C1 = new double[]{0,0.2800000011920929,1,0.05999999865889549};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                // Nothing in code ties this string to the property name. When adding or renaming a
                // property, keep the two in step by hand; every getter here uses a different
                // colorant string.
                pdfSeparationColorSpace.Colorant = "P_124_C";
                // The space gets both its name and its transform before it is wrapped, so the
                // constructor receives a fully populated space.
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                // The result is not kept anywhere; a caller that wants one shared instance must
                // hold on to the returned object itself.
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 125 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE125
        {
            // Same build sequence as PANTONE124; only the C1 array and the colorant string differ.
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Here the second and fourth values are equal, so full tint gives about 0, 0.26,
                // 1, 0.26.
                pdfExponentialFunction.C1 = new double[]{0,0.25999999046325684,1,0.25999999046325684};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_125_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 126 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE126
        {
            // Independent of its neighbours; reading it allocates its own function, space and
            // colour.
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives 0, 0.25, 1, about 0.37. It shares 0 and 1 in the first and third
                // positions with PANTONE124 and PANTONE125.
                pdfExponentialFunction.C1 = new double[]{0,0.25,1,0.3700000047683716};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_126_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1205 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1205
        {
            // Declaration order has no run-time effect, because each property builds its own
            // objects. This property sits between 126 and 127 with no consequence.
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // The third value here is below 1 and the last is 0, so full tint gives about 0,
                // 0.05, 0.31, 0.
                pdfExponentialFunction.C1 = new double[]{0,0.05000000074505806,0.3100000023841858,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1205_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1215 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1215
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Follows the PANTONE1205 shape with larger middle values, about 0.09 and 0.45,
                // and a zero last value.
                pdfExponentialFunction.C1 = new double[]{0,0.09000000357627869,0.44999998807907104,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1215_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1225 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1225
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.17, 0.62, 0; both non-zero values rise again from
                // PANTONE1215.
                pdfExponentialFunction.C1 = new double[]{0,0.17000000178813934,0.6200000047683716,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1225_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1235 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1235
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Same shape as PANTONE1225, with about 0.29 and 0.91 in the middle and 0 at both
                // ends.
                pdfExponentialFunction.C1 = new double[]{0,0.28999999165534973,0.9100000262260437,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1235_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1245 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1245
        {
            // Like every getter in this class, it never returns null and never throws from its own
            // code.
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Matches PANTONE124 in its first three values. It differs only in the last value,
                // about 0.18 instead of about 0.06.
                pdfExponentialFunction.C1 = new double[]{0,0.2800000011920929,1,0.18000000715255737};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1245_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1255 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1255
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.27, 1, 0.34. PANTONE1265 and PANTONE140 keep the same
                // second and third values with a larger last value.
                pdfExponentialFunction.C1 = new double[]{0,0.27000001072883606,1,0.3400000035762787};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1255_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1265 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1265
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Shares about 0.27 and exactly 1 with PANTONE1255; only the last value, about
                // 0.51, differs.
                pdfExponentialFunction.C1 = new double[]{0,0.27000001072883606,1,0.5099999904632568};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                // Renaming this colorant would give the colour a different separation name even
                // though its C1 values stay the same.
                pdfSeparationColorSpace.Colorant = "P_1265_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 127 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE127
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives 0, about 0.07, 0.5, 0. The 0.5 is written exactly, unlike most
                // other entries in this class.
                pdfExponentialFunction.C1 = new double[]{0,0.07000000029802322,0.5,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_127_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 128 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE128
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Both middle values grow compared with PANTONE127, to about 0.11 and 0.65, while
                // the ends stay 0.
                pdfExponentialFunction.C1 = new double[]{0,0.10999999940395355,0.6499999761581421,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_128_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 129 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE129
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Continues the PANTONE127 series with about 0.16 and 0.77; the last value remains
                // 0.
                pdfExponentialFunction.C1 = new double[]{0,0.1599999964237213,0.7699999809265137,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_129_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 130 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE130
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // The third value reaches 1 while the last stays 0, so full tint is about 0, 0.30,
                // 1, 0.
                pdfExponentialFunction.C1 = new double[]{0,0.30000001192092896,1,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_130_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 131 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE131
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Like PANTONE130 but with a small non-zero last value, about 0.09, and a slightly
                // higher second value, about 0.32.
                pdfExponentialFunction.C1 = new double[]{0,0.3199999928474426,1,0.09000000357627869};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_131_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 132 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE132
        {
            // Repeated reads cost a fresh allocation each time, because no instance is cached.
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Shares its first three values with PANTONE124 and PANTONE1245, with a last value
                // of about 0.30. PANTONE147 continues that pattern with about 0.56.
                pdfExponentialFunction.C1 = new double[]{0,0.2800000011920929,1,0.30000001192092896};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_132_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 133 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE133
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Lower second value, about 0.20, and higher last value, about 0.56, than
                // PANTONE132. The last value equals PANTONE147's.
                pdfExponentialFunction.C1 = new double[]{0,0.20000000298023224,1,0.5600000023841858};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_133_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 134 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE134
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // A third value of about 0.45 also appears in PANTONE1215; here it is paired with
                // a second value of about 0.11.
                pdfExponentialFunction.C1 = new double[]{0,0.10999999940395355,0.44999998807907104,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_134_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 135 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE135
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.19, 0.60, 0; the middle values increase over
                // PANTONE134.
                pdfExponentialFunction.C1 = new double[]{0,0.1899999976158142,0.6000000238418579,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_135_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 136 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE136
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // The third value, about 0.76, recurs in PANTONE142, where the second value is
                // about 0.28 instead of about 0.27.
                pdfExponentialFunction.C1 = new double[]{0,0.27000001072883606,0.7599999904632568,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_136_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 137 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE137
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.35, 0.90, 0. The same third value appears in
                // PANTONE1375.
                pdfExponentialFunction.C1 = new double[]{0,0.3499999940395355,0.8999999761581421,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_137_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 138 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE138
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // The last value here is small but not zero, about 0.01, so full tint is about 0,
                // 0.42, 1, 0.01. PANTONE152 has the same last value.
                pdfExponentialFunction.C1 = new double[]{0,0.41999998688697815,1,0.009999999776482582};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_138_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 139 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE139
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.37, 1, 0.23; the last value rises from PANTONE138.
                pdfExponentialFunction.C1 = new double[]{0,0.3700000047683716,1,0.23000000417232513};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_139_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 140 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE140
        {
            // Independent of PANTONE1255 and PANTONE1265, even though the three share C1 values;
            // each read builds its own function.
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Shares about 0.27 and 1 with PANTONE1255 and PANTONE1265; its last value, about
                // 0.54, is the largest of the three.
                pdfExponentialFunction.C1 = new double[]{0,0.27000001072883606,1,0.5400000214576721};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_140_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1345 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1345
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.14, 0.47, 0. The third value matches PANTONE149's.
                pdfExponentialFunction.C1 = new double[]{0,0.14000000059604645,0.4699999988079071,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1345_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1355 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1355
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Both middle values rise from PANTONE1345, to about 0.20 and 0.56; the ends stay
                // 0.
                pdfExponentialFunction.C1 = new double[]{0,0.20000000298023224,0.5600000023841858,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1355_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1365 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1365
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Continues the PANTONE1345 series with about 0.29 and 0.72.
                pdfExponentialFunction.C1 = new double[]{0,0.28999999165534973,0.7200000286102295,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1365_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1375 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1375
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.40, 0.90, 0, the last of this series before the third
                // value reaches 1.
                pdfExponentialFunction.C1 = new double[]{0,0.4000000059604645,0.8999999761581421,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1375_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1385 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1385
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // The third value is now 1 with a small last value, about 0.07, so full tint is
                // about 0, 0.44, 1, 0.07.
                pdfExponentialFunction.C1 = new double[]{0,0.4399999976158142,1,0.07000000029802322};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1385_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1395 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1395
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Same third value as PANTONE1385 with a larger last value, about 0.37, and a
                // slightly lower second value, about 0.41.
                pdfExponentialFunction.C1 = new double[]{0,0.4099999964237213,1,0.3700000047683716};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1395_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1405 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1405
        {
            // Building the colour has no side effects outside the returned objects, so reading it
            // in any order relative to other properties gives the same result.
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.36, 1, 0.63, the largest last value in this region.
                pdfExponentialFunction.C1 = new double[]{0,0.36000001430511475,1,0.6299999952316284};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1405_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 141 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE141
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.19, 0.51, 0. The second value equals PANTONE135's.
                pdfExponentialFunction.C1 = new double[]{0,0.1899999976158142,0.5099999904632568,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_141_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 142 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE142
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.28, 0.76, 0. The second value matches PANTONE124's
                // and the third matches PANTONE136's.
                pdfExponentialFunction.C1 = new double[]{0,0.2800000011920929,0.7599999904632568,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_142_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 143 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE143
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Middle values of about 0.35 and 0.85; the second equals PANTONE137's and
                // PANTONE150's.
                pdfExponentialFunction.C1 = new double[]{0,0.3499999940395355,0.8500000238418579,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_143_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 144 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE144
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // The third value is 1 and the last 0, so full tint is about 0, 0.48, 1, 0, the
                // same shape as PANTONE130.
                pdfExponentialFunction.C1 = new double[]{0,0.47999998927116394,1,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_144_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 145 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE145
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Like PANTONE144 with a small last value, about 0.08, and a second value of about
                // 0.47.
                pdfExponentialFunction.C1 = new double[]{0,0.4699999988079071,1,0.07999999821186066};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_145_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 146 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE146
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.43, 1, 0.33; the last value grows from PANTONE145.
                pdfExponentialFunction.C1 = new double[]{0,0.4300000071525574,1,0.33000001311302185};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_146_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 147 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE147
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Repeats the PANTONE124 pattern of about 0.28 and 1, with the largest last value
                // in that family, about 0.56.
                pdfExponentialFunction.C1 = new double[]{0,0.2800000011920929,1,0.5600000023841858};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_147_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 148 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE148
        {
            // The returned colour owns its own space; changing that space through the returned
            // object does not affect later reads.
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.16, 0.37, 0. The second value equals PANTONE129's.
                pdfExponentialFunction.C1 = new double[]{0,0.1599999964237213,0.3700000047683716,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_148_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 149 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE149
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Middle values of about 0.23 and 0.47; the third equals PANTONE1345's.
                pdfExponentialFunction.C1 = new double[]{0,0.23000000417232513,0.4699999988079071,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_149_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 150 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE150
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.35, 0.70, 0, between PANTONE149 and PANTONE151.
                pdfExponentialFunction.C1 = new double[]{0,0.3499999940395355,0.699999988079071,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_150_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 151 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE151
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.48, 0.95, 0. The second value matches PANTONE144's.
                pdfExponentialFunction.C1 = new double[]{0,0.47999998927116394,0.949999988079071,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_151_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 152 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE152
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // The third value reaches 1 with a last value of about 0.01, the same small last
                // value as PANTONE138.
                pdfExponentialFunction.C1 = new double[]{0,0.5099999904632568,1,0.009999999776482582};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_152_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 153 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE153
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.46, 1, 0.18. The last value equals PANTONE1245's.
                pdfExponentialFunction.C1 = new double[]{0,0.46000000834465027,1,0.18000000715255737};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_153_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 154 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE154
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Shares about 0.46 and 1 with PANTONE153; only the last value, about 0.34,
                // differs.
                pdfExponentialFunction.C1 = new double[]{0,0.46000000834465027,1,0.3400000035762787};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_154_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        #endregion

        #region PANTONE 1485-1525

        /// <summary>
        /// Gets PANTONE 1485 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1485
        {
            // Same build sequence as the properties above; this region differs only in its data.
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.27, 0.54, 0. The third value equals PANTONE140's last
                // value, but it sits in a different position.
                pdfExponentialFunction.C1 = new double[]{0,0.27000001072883606,0.5400000214576721,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1485_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1495 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1495
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Middle values of about 0.33 and 0.67, both higher than PANTONE1485's.
                pdfExponentialFunction.C1 = new double[]{0,0.33000001311302185,0.6700000166893005,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1495_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1505 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1505
        {
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.42, 0.77, 0. The third value equals PANTONE129's.
                pdfExponentialFunction.C1 = new double[]{0,0.41999998688697815,0.7699999809265137,0};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                pdfSeparationColorSpace.Colorant = "P_1505_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        /// <summary>
        /// Gets PANTONE 1525 special color.
        /// </summary>
        public static PdfPantoneColor PANTONE1525
        {
            // Last property in this class; it is built the same way as every other, with nothing
            // shared.
            get
            {
                PdfExponentialFunction pdfExponentialFunction = new PdfExponentialFunction(true);
                // Full tint gives about 0, 0.58, 1, 0.10, the largest second value in this class.
                pdfExponentialFunction.C1 = new double[]{0,0.5799999833106995,1,0.10000000149011612};
                PdfSeparationColorSpace pdfSeparationColorSpace = new PdfSeparationColorSpace();
                // Keep this string in step with the property name by hand, as in every getter
                // here.
                pdfSeparationColorSpace.Colorant = "P_1525_C";
                pdfSeparationColorSpace.TintTransform = pdfExponentialFunction;
                return new PdfPantoneColor(pdfSeparationColorSpace);
            }
        }

        #endregion
    }
}
