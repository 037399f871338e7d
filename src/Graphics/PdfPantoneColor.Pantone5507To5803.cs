/*
 * Supplies static, read-only properties that each build a new spot color. A getter creates an
 * exponential tint-transform function and fills its C1 array with four outputs. It then creates a
 * separation color space, takes the colorant from XmlFileSite.SaveToolbox called with that
 * getter's own integer key, and attaches the function as the tint transform. Finally it wraps the
 * space in a new PdfPantoneColor. No state is shared between getters or kept between calls, so
 * every read allocates new objects and two reads of one property give distinct instances. In every
 * getter the C1 entries lie between 0 and 1 and the second entry is zero.
 */
using System.Diagnostics.CodeAnalysis;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{ 
	public partial class PdfPantoneColor : PdfSeparationColor
	{

		/// <summary>
		/// Gets the PANTONE 5507 color.
		/// </summary>
		/// <value>The PANTONE 5507 color.</value>
		public static PdfPantoneColor PANTONE5507
		{
			// Builds a new function, color space and color on each read and caches nothing, so
			// callers comparing by reference see a different object every time.
			get
			{
				// The true argument goes straight to the exponential function's constructor; every
				// getter in this file passes the same value, so its effect is uniform across them.
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// These four entries are the function's output at full tint. Under the PDF Type 2
				// formula C0 + t^N × (C1 − C0), with C0 at zero and N at one, a tint of 0.5 gives
				// about 0.05, 0, 0.03 and 0.135. The long decimals are single-precision values
				// widened to double, so 0.1f shows as 0.10000000149011612.
				exponentialFunction.C1 = new double[] 
			    { 
					0.10000000149011612, 
					0.0, 
					0.05999999865889549, 
					0.27000001072883606
				};
			

				// The space is filled in only after the function is complete; the colorant and the
				// tint transform are the only settings made on it here.
				var separationColor = new PdfSeparationColorSpace();
				// The colorant is whatever XmlFileSite.SaveToolbox returns for this getter's key.
				// Each getter passes a different key, so a copied block that keeps its key would
				// give two properties the same colorant.
				separationColor.Colorant = XmlFileSite.SaveToolbox(256876);
				// Attaching the function makes it the map from one tint value to the four outputs
				// set in C1 above.
				separationColor.TintTransform = exponentialFunction;
			
				// The property has no setter, so this freshly built color is the only thing a
				// caller ever gets from it.
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5517 color.
		/// </summary>
		/// <value>The PANTONE 5517 color.</value>
		public static PdfPantoneColor PANTONE5517
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At tint 1 the outputs equal these entries, 0.08, 0, 0.05 and 0.17 to two places.
				// At tint 0.25, with C0 zero and exponent one, they scale to about 0.02, 0, 0.0125
				// and 0.0425.
				exponentialFunction.C1 = new double[] 
			    { 
					0.07999999821186066, 
					0.0, 
					0.05000000074505806, 
					0.17000000178813934
				};
			

				var separationColor = new PdfSeparationColorSpace();
				// The key sits 29 above the previous getter's key. The gaps between keys are not
				// the same all through the file, so a new key cannot be found by adding a fixed
				// step.
				separationColor.Colorant = XmlFileSite.SaveToolbox(256905);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5527 color.
		/// </summary>
		/// <value>The PANTONE 5527 color.</value>
		public static PdfPantoneColor PANTONE5527
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// Each entry is at or below its match in the 5517 getter. Half tint gives roughly
				// 0.03, 0, 0.02 and 0.055.
				exponentialFunction.C1 = new double[] 
			    { 
					0.05999999865889549, 
					0.0, 
					0.03999999910593033, 
					0.10999999940395355
				};
			

				var separationColor = new PdfSeparationColorSpace();
				// Same pattern as above: a distinct key, with nothing else changed in the block.
				separationColor.Colorant = XmlFileSite.SaveToolbox(256934);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 553 color.
		/// </summary>
		/// <value>The PANTONE 553 color.</value>
		public static PdfPantoneColor PANTONE553
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The values jump here to 0.59, 0, 0.53 and 0.80 at full tint. At tint 0.5 they
				// become about 0.295, 0, 0.265 and 0.40.
				exponentialFunction.C1 = new double[] 
			    { 
					0.5899999737739563, 
					0.0, 
					0.5299999713897705, 
					0.800000011920929
				};
			

				var separationColor = new PdfSeparationColorSpace();
				// From this key the gap to the next drops to 27, and stays there for a run of
				// getters.
				separationColor.Colorant = XmlFileSite.SaveToolbox(256963);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 554 color.
		/// </summary>
		/// <value>The PANTONE 554 color.</value>
		public static PdfPantoneColor PANTONE554
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The first entry is 0.78 and the fourth 0.67. A tint of 0.2 gives roughly 0.156,
				// 0, 0.126 and 0.134 on the zero-C0, unit-exponent reading.
				exponentialFunction.C1 = new double[] 
			    { 
					0.7799999713897705, 
					0.0, 
					0.6299999952316284, 
					0.6700000166893005
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(256990);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 555 color.
		/// </summary>
		/// <value>The PANTONE 555 color.</value>
		public static PdfPantoneColor PANTONE555
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// 0.75 is exact in both float and double, which is why it shows no trailing digits
				// while 0.6 and 0.55 do.
				exponentialFunction.C1 = new double[] 
			    { 
					0.75, 
					0.0, 
					0.6000000238418579, 
					0.550000011920929
				};
			

				// The space gets only its colorant and transform, as in every other getter.
				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257017);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 556 color.
		/// </summary>
		/// <value>The PANTONE 556 color.</value>
		public static PdfPantoneColor PANTONE556
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// Every entry is below its match in the 555 getter. At tint 0.5 the outputs are
				// about 0.21, 0, 0.165 and 0.135.
				exponentialFunction.C1 = new double[] 
			    { 
					0.41999998688697815, 
					0.0, 
					0.33000001311302185, 
					0.27000001072883606
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257044);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 557 color.
		/// </summary>
		/// <value>The PANTONE 557 color.</value>
		public static PdfPantoneColor PANTONE557
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.3, 0, 0.2 and 0.15. A tint of 0.1 gives about
				// 0.03, 0, 0.02 and 0.015.
				exponentialFunction.C1 = new double[] 
			    { 
					0.30000001192092896, 
					0.0, 
					0.20000000298023224, 
					0.15000000596046448
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257071);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 558 color.
		/// </summary>
		/// <value>The PANTONE 558 color.</value>
		public static PdfPantoneColor PANTONE558
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// Half tint gives about 0.095, 0, 0.07 and 0.045 under the same formula.
				exponentialFunction.C1 = new double[] 
			    { 
					0.1899999976158142, 
					0.0, 
					0.14000000059604645, 
					0.09000000357627869
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257098);
				separationColor.TintTransform = exponentialFunction;
			
				// A new color is returned on each read, so changing it affects no later read of
				// this property.
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 559 color.
		/// </summary>
		/// <value>The PANTONE 559 color.</value>
		public static PdfPantoneColor PANTONE559
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The fourth entry, 0.06, is the lowest of the 553 to 559 run. At t = 1, t^N is 1
				// for any exponent, so full tint yields exactly these values whatever N is.
				exponentialFunction.C1 = new double[] 
			    { 
					0.14000000059604645, 
					0.0, 
					0.10000000149011612, 
					0.05999999865889549
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257125);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5535 color.
		/// </summary>
		/// <value>The PANTONE 5535 color.</value>
		public static PdfPantoneColor PANTONE5535
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At tint 0, t^N is 0 for positive N, so the output falls back to C0 whatever
				// these entries hold. Only nonzero tints move toward 0.66, 0, 0.57 and 0.82.
				exponentialFunction.C1 = new double[] 
			    { 
					0.6600000262260437, 
					0.0, 
					0.5699999928474426, 
					0.8199999928474426
				};
			

				var separationColor = new PdfSeparationColorSpace();
				// The gap to the next key goes back to 29 here.
				separationColor.Colorant = XmlFileSite.SaveToolbox(257152);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5545 color.
		/// </summary>
		/// <value>The PANTONE 5545 color.</value>
		public static PdfPantoneColor PANTONE5545
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// 0.5 is exact in float and double. Half tint yields about 0.295, 0, 0.25 and
				// 0.26.
				exponentialFunction.C1 = new double[] 
			    { 
					0.5899999737739563, 
					0.0, 
					0.5, 
					0.5199999809265137
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257181);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5555 color.
		/// </summary>
		/// <value>The PANTONE 5555 color.</value>
		public static PdfPantoneColor PANTONE5555
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.43, 0, 0.34 and 0.38. At half tint they are about
				// 0.215, 0, 0.17 and 0.19.
				exponentialFunction.C1 = new double[] 
			    { 
					0.4300000071525574, 
					0.0, 
					0.3400000035762787, 
					0.3799999952316284
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257210);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5565 color.
		/// </summary>
		/// <value>The PANTONE 5565 color.</value>
		public static PdfPantoneColor PANTONE5565
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// A tint of 0.5 gives about 0.15, 0, 0.12 and 0.13.
				exponentialFunction.C1 = new double[] 
			    { 
					0.30000001192092896, 
					0.0, 
					0.23999999463558197, 
					0.25999999046325684
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257239);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5575 color.
		/// </summary>
		/// <value>The PANTONE 5575 color.</value>
		public static PdfPantoneColor PANTONE5575
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.20, 0, 0.16 and 0.17. A tint of 0.25 gives 0.05,
				// 0, 0.04 and about 0.0425.
				exponentialFunction.C1 = new double[] 
			    { 
					0.20000000298023224, 
					0.0, 
					0.1599999964237213, 
					0.17000000178813934
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257268);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5585 color.
		/// </summary>
		/// <value>The PANTONE 5585 color.</value>
		public static PdfPantoneColor PANTONE5585
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are about 0.12, 0, 0.11 and 0.10. Half tint gives 0.06,
				// 0, 0.055 and 0.05.
				exponentialFunction.C1 = new double[] 
			    { 
					0.11999999731779099, 
					0.0, 
					0.10999999940395355, 
					0.10000000149011612
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257297);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5595 color.
		/// </summary>
		/// <value>The PANTONE 5595 color.</value>
		public static PdfPantoneColor PANTONE5595
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The first and fourth entries are equal, and the third is above the first, unlike
				// the getters before it. Half tint gives 0.035, 0, 0.04 and 0.035.
				exponentialFunction.C1 = new double[] 
			    { 
					0.07000000029802322, 
					0.0, 
					0.07999999821186066, 
					0.07000000029802322
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257326);
				separationColor.TintTransform = exponentialFunction;
			
				// Nothing links the returned color to the other getters' results; each is built on
				// its own.
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 560 color.
		/// </summary>
		/// <value>The PANTONE 560 color.</value>
		public static PdfPantoneColor PANTONE560
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At half tint the outputs are about 0.40, 0, 0.315 and 0.375, since each entry is
				// simply halved when C0 is zero and N is one.
				exponentialFunction.C1 = new double[] 
			    { 
					0.800000011920929, 
					0.0, 
					0.6299999952316284, 
					0.75
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257355);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 561 color.
		/// </summary>
		/// <value>The PANTONE 561 color.</value>
		public static PdfPantoneColor PANTONE561
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.85, 0, 0.54 and 0.52. A tint of 0.2 gives about
				// 0.17, 0, 0.108 and 0.104.
				exponentialFunction.C1 = new double[] 
			    { 
					0.8500000238418579, 
					0.0, 
					0.5400000214576721, 
					0.5199999809265137
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257382);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 562 color.
		/// </summary>
		/// <value>The PANTONE 562 color.</value>
		public static PdfPantoneColor PANTONE562
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The first entry matches the 561 getter's 0.85, and only the third and fourth
				// differ. Half tint gives about 0.425, 0, 0.25 and 0.155.
				exponentialFunction.C1 = new double[] 
			    { 
					0.8500000238418579, 
					0.0, 
					0.5, 
					0.3100000023841858
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257409);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 563 color.
		/// </summary>
		/// <value>The PANTONE 563 color.</value>
		public static PdfPantoneColor PANTONE563
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The last entry is the single-precision 0.01. At full tint the fourth output is
				// therefore about 0.01, and at half tint about 0.005.
				exponentialFunction.C1 = new double[] 
			    { 
					0.5199999809265137, 
					0.0, 
					0.3199999928474426, 
					0.009999999776482582
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257436);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 564 color.
		/// </summary>
		/// <value>The PANTONE 564 color.</value>
		public static PdfPantoneColor PANTONE564
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The fourth entry is exactly zero, so with C0 at zero the fourth output is zero
				// at every tint. Half tint gives about 0.185, 0, 0.10 and 0.
				exponentialFunction.C1 = new double[] 
			    { 
					0.3700000047683716, 
					0.0, 
					0.20000000298023224, 
					0.0
				};
			

				var separationColor = new PdfSeparationColorSpace();
				// The key follows the same 27 step as the getters just before it.
				separationColor.Colorant = XmlFileSite.SaveToolbox(257463);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 565 color.
		/// </summary>
		/// <value>The PANTONE 565 color.</value>
		public static PdfPantoneColor PANTONE565
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// As in the 564 getter, the fourth entry is zero. Tint 0.5 gives about 0.115, 0,
				// 0.065 and 0.
				exponentialFunction.C1 = new double[] 
			    { 
					0.23000000417232513, 
					0.0, 
					0.12999999523162842, 
					0.0
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257490);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 566 color.
		/// </summary>
		/// <value>The PANTONE 566 color.</value>
		public static PdfPantoneColor PANTONE566
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// A zero fourth entry again. Full tint gives 0.14, 0, 0.10 and 0.
				exponentialFunction.C1 = new double[] 
			    { 
					0.14000000059604645, 
					0.0, 
					0.10000000149011612, 
					0.0
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257517);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5605 color.
		/// </summary>
		/// <value>The PANTONE 5605 color.</value>
		public static PdfPantoneColor PANTONE5605
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The fourth entry, 0.94, is the largest fourth entry in this file. Half tint
				// gives about 0.325, 0, 0.28 and 0.47.
				exponentialFunction.C1 = new double[] 
			    { 
					0.6499999761581421, 
					0.0, 
					0.5600000023841858, 
					0.9399999976158142
				};
			

				var separationColor = new PdfSeparationColorSpace();
				// From this key the gap to the next is 29 again.
				separationColor.Colorant = XmlFileSite.SaveToolbox(257544);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5615 color.
		/// </summary>
		/// <value>The PANTONE 5615 color.</value>
		public static PdfPantoneColor PANTONE5615
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.49, 0, 0.44 and 0.64. A tint of 0.5 gives about
				// 0.245, 0, 0.22 and 0.32.
				exponentialFunction.C1 = new double[] 
			    { 
					0.49000000953674316, 
					0.0, 
					0.4399999976158142, 
					0.6399999856948853
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257573);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5625 color.
		/// </summary>
		/// <value>The PANTONE 5625 color.</value>
		public static PdfPantoneColor PANTONE5625
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The third entry is just above the first, 0.29 against 0.28. Half tint gives
				// about 0.14, 0, 0.145 and 0.24.
				exponentialFunction.C1 = new double[] 
			    { 
					0.2800000011920929, 
					0.0, 
					0.28999999165534973, 
					0.47999998927116394
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257602);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5635 color.
		/// </summary>
		/// <value>The PANTONE 5635 color.</value>
		public static PdfPantoneColor PANTONE5635
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.13, 0, 0.18 and 0.33. A tint of 0.1 gives about
				// 0.013, 0, 0.018 and 0.033.
				exponentialFunction.C1 = new double[] 
			    { 
					0.12999999523162842, 
					0.0, 
					0.18000000715255737, 
					0.33000001311302185
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257631);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5645 color.
		/// </summary>
		/// <value>The PANTONE 5645 color.</value>
		public static PdfPantoneColor PANTONE5645
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// Half tint gives about 0.035, 0, 0.055 and 0.115.
				exponentialFunction.C1 = new double[] 
			    { 
					0.07000000029802322, 
					0.0, 
					0.10999999940395355, 
					0.23000000417232513
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257660);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5655 color.
		/// </summary>
		/// <value>The PANTONE 5655 color.</value>
		public static PdfPantoneColor PANTONE5655
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.06, 0, 0.09 and 0.16. Half tint gives 0.03, 0,
				// 0.045 and 0.08.
				exponentialFunction.C1 = new double[] 
			    { 
					0.05999999865889549, 
					0.0, 
					0.09000000357627869, 
					0.1599999964237213
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257689);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5665 color.
		/// </summary>
		/// <value>The PANTONE 5665 color.</value>
		public static PdfPantoneColor PANTONE5665
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The smallest set in the 5605 to 5665 run. Half tint gives 0.025, 0, 0.035 and
				// 0.05.
				exponentialFunction.C1 = new double[] 
			    { 
					0.05000000074505806, 
					0.0, 
					0.07000000029802322, 
					0.10000000149011612
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257718);
				separationColor.TintTransform = exponentialFunction;
			
				// The space built above is used only for this returned color.
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 567 color.
		/// </summary>
		/// <value>The PANTONE 567 color.</value>
		public static PdfPantoneColor PANTONE567
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.82, 0, 0.64 and about 0.70. Half tint gives 0.41,
				// 0, 0.32 and 0.35.
				exponentialFunction.C1 = new double[] 
			    { 
					0.8199999928474426, 
					0.0, 
					0.6399999856948853, 
					0.699999988079071
				};
			

				var separationColor = new PdfSeparationColorSpace();
				// The gap to the next key returns to 27 from here.
				separationColor.Colorant = XmlFileSite.SaveToolbox(257747);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 568 color.
		/// </summary>
		/// <value>The PANTONE 568 color.</value>
		public static PdfPantoneColor PANTONE568
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// A tint of 0.5 gives about 0.44, 0, 0.285 and 0.18.
				exponentialFunction.C1 = new double[] 
			    { 
					0.8799999952316284, 
					0.0, 
					0.5699999928474426, 
					0.36000001430511475
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257774);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 569 color.
		/// </summary>
		/// <value>The PANTONE 569 color.</value>
		public static PdfPantoneColor PANTONE569
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The first entry, 0.98, is the largest first entry in this file. Half tint gives
				// about 0.49, 0, 0.285 and 0.085.
				exponentialFunction.C1 = new double[] 
			    { 
					0.9800000190734863, 
					0.0, 
					0.5699999928474426, 
					0.17000000178813934
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257801);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 570 color.
		/// </summary>
		/// <value>The PANTONE 570 color.</value>
		public static PdfPantoneColor PANTONE570
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The fourth entry is zero, so the fourth output stays at C0 for any tint. Half
				// tint gives 0.24, 0, 0.145 and 0.
				exponentialFunction.C1 = new double[] 
			    { 
					0.47999998927116394, 
					0.0, 
					0.28999999165534973, 
					0.0
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257828);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 571 color.
		/// </summary>
		/// <value>The PANTONE 571 color.</value>
		public static PdfPantoneColor PANTONE571
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The fourth entry is zero. At full tint the outputs are 0.32, 0, 0.19 and 0.
				exponentialFunction.C1 = new double[] 
			    { 
					0.3199999928474426, 
					0.0, 
					0.1899999976158142, 
					0.0
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257855);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 572 color.
		/// </summary>
		/// <value>The PANTONE 572 color.</value>
		public static PdfPantoneColor PANTONE572
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The fourth entry is zero. Tint 0.5 gives about 0.115, 0, 0.07 and 0.
				exponentialFunction.C1 = new double[] 
			    { 
					0.23000000417232513, 
					0.0, 
					0.14000000059604645, 
					0.0
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257882);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 573 color.
		/// </summary>
		/// <value>The PANTONE 573 color.</value>
		public static PdfPantoneColor PANTONE573
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The last of the zero-fourth run. Full tint gives 0.14, 0, 0.09 and 0.
				exponentialFunction.C1 = new double[] 
			    { 
					0.14000000059604645, 
					0.0, 
					0.09000000357627869, 
					0.0
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257909);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 574 color.
		/// </summary>
		/// <value>The PANTONE 574 color.</value>
		public static PdfPantoneColor PANTONE574
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// From here the third entry is larger than the first: 0.34 against 0.81. Half tint
				// gives about 0.17, 0, 0.405 and 0.355.
				exponentialFunction.C1 = new double[] 
			    { 
					0.3400000035762787, 
					0.0, 
					0.8100000023841858, 
					0.7099999785423279
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257936);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 575 color.
		/// </summary>
		/// <value>The PANTONE 575 color.</value>
		public static PdfPantoneColor PANTONE575
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The third entry, 1.0, is the top of the range every entry here keeps to. Full
				// tint gives that output its maximum, and half tint gives 0.24, 0, 0.5 and 0.265.
				exponentialFunction.C1 = new double[] 
			    { 
					0.47999998927116394, 
					0.0, 
					1.0, 
					0.5299999713897705
				};
			

				var separationColor = new PdfSeparationColorSpace();
				// This key is still 27 above the one before it.
				separationColor.Colorant = XmlFileSite.SaveToolbox(257963);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 576 color.
		/// </summary>
		/// <value>The PANTONE 576 color.</value>
		public static PdfPantoneColor PANTONE576
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// As in the 575 getter, the third entry is 1.0. Tint 0.5 gives about 0.245, 0, 0.5
				// and 0.195.
				exponentialFunction.C1 = new double[] 
			    { 
					0.49000000953674316, 
					0.0, 
					1.0, 
					0.38999998569488525
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(257990);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 577 color.
		/// </summary>
		/// <value>The PANTONE 577 color.</value>
		public static PdfPantoneColor PANTONE577
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.24, 0, 0.46 and 0.10. A tint of 0.5 gives 0.12,
				// 0, 0.23 and 0.05.
				exponentialFunction.C1 = new double[] 
			    { 
					0.23999999463558197, 
					0.0, 
					0.46000000834465027, 
					0.10000000149011612
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(258017);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 578 color.
		/// </summary>
		/// <value>The PANTONE 578 color.</value>
		public static PdfPantoneColor PANTONE578
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// Half tint gives 0.10, 0, 0.20 and 0.03.
				exponentialFunction.C1 = new double[] 
			    { 
					0.20000000298023224, 
					0.0, 
					0.4000000059604645, 
					0.05999999865889549
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(258044);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 579 color.
		/// </summary>
		/// <value>The PANTONE 579 color.</value>
		public static PdfPantoneColor PANTONE579
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The fourth entry is the single-precision 0.03. Half tint gives about 0.085, 0,
				// 0.17 and 0.015.
				exponentialFunction.C1 = new double[] 
			    { 
					0.17000000178813934, 
					0.0, 
					0.3400000035762787, 
					0.029999999329447746
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(258071);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 580 color.
		/// </summary>
		/// <value>The PANTONE 580 color.</value>
		public static PdfPantoneColor PANTONE580
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.12, 0, 0.26 and 0.02. A tint of 0.5 gives 0.06,
				// 0, 0.13 and 0.01.
				exponentialFunction.C1 = new double[] 
			    { 
					0.11999999731779099, 
					0.0, 
					0.25999999046325684, 
					0.019999999552965164
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(258098);
				separationColor.TintTransform = exponentialFunction;
			
				// The color returned here is as independent of earlier reads as every other
				// getter's result.
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5743 color.
		/// </summary>
		/// <value>The PANTONE 5743 color.</value>
		public static PdfPantoneColor PANTONE5743
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.33, 0, 0.85 and 0.82. Half tint gives about
				// 0.165, 0, 0.425 and 0.41.
				exponentialFunction.C1 = new double[] 
			    { 
					0.33000001311302185, 
					0.0, 
					0.8500000238418579, 
					0.8199999928474426
				};
			

				var separationColor = new PdfSeparationColorSpace();
				// From this key the gap to the next is 29 up to the end of the file.
				separationColor.Colorant = XmlFileSite.SaveToolbox(258125);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5753 color.
		/// </summary>
		/// <value>The PANTONE 5753 color.</value>
		public static PdfPantoneColor PANTONE5753
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// 0.25 is exact in float and double. Half tint gives 0.125, 0, 0.405 and 0.335.
				exponentialFunction.C1 = new double[] 
			    { 
					0.25, 
					0.0, 
					0.8100000023841858, 
					0.6700000166893005
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(258154);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5763 color.
		/// </summary>
		/// <value>The PANTONE 5763 color.</value>
		public static PdfPantoneColor PANTONE5763
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// A tint of 0.5 gives about 0.08, 0, 0.37 and 0.285.
				exponentialFunction.C1 = new double[] 
			    { 
					0.1599999964237213, 
					0.0, 
					0.7400000095367432, 
					0.5699999928474426
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(258183);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5773 color.
		/// </summary>
		/// <value>The PANTONE 5773 color.</value>
		public static PdfPantoneColor PANTONE5773
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.09, 0, 0.43 and 0.38. A tint of 0.2 gives about
				// 0.018, 0, 0.086 and 0.076.
				exponentialFunction.C1 = new double[] 
			    { 
					0.09000000357627869, 
					0.0, 
					0.4300000071525574, 
					0.3799999952316284
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(258212);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5783 color.
		/// </summary>
		/// <value>The PANTONE 5783 color.</value>
		public static PdfPantoneColor PANTONE5783
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// Half tint gives about 0.03, 0, 0.14 and 0.135.
				exponentialFunction.C1 = new double[] 
			    { 
					0.05999999865889549, 
					0.0, 
					0.2800000011920929, 
					0.27000001072883606
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(258241);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5793 color.
		/// </summary>
		/// <value>The PANTONE 5793 color.</value>
		public static PdfPantoneColor PANTONE5793
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// At full tint the outputs are 0.04, 0, 0.21 and 0.18. Half tint gives 0.02, 0,
				// 0.105 and 0.09.
				exponentialFunction.C1 = new double[] 
			    { 
					0.03999999910593033, 
					0.0, 
					0.20999999344348907, 
					0.18000000715255737
				};
			

				var separationColor = new PdfSeparationColorSpace();
				separationColor.Colorant = XmlFileSite.SaveToolbox(258270);
				separationColor.TintTransform = exponentialFunction;
			
				return new PdfPantoneColor(separationColor);
			}
		}

		/// <summary>
		/// Gets the PANTONE 5803 color.
		/// </summary>
		/// <value>The PANTONE 5803 color.</value>
		public static PdfPantoneColor PANTONE5803
		{
			get
			{
				var exponentialFunction = new PdfFunctions.PdfExponentialFunction(true);

				// The smallest set of the 5743 to 5803 run. Half tint gives 0.01, 0, 0.06 and
				// 0.055, and tint 0 gives C0 as in every getter.
				exponentialFunction.C1 = new double[] 
			    { 
					0.019999999552965164, 
					0.0, 
					0.11999999731779099, 
					0.10999999940395355
				};
			

				var separationColor = new PdfSeparationColorSpace();
				// The last key in the file, 29 above the 5793 getter's key.
				separationColor.Colorant = XmlFileSite.SaveToolbox(258299);
				separationColor.TintTransform = exponentialFunction;
			
				// As in every getter, a new color wrapping a new space and function is returned,
				// and nothing is kept for the next read.
				return new PdfPantoneColor(separationColor);
			}
		}

	}
}
