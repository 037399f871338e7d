/*
 * Defines a set of spot colors as static properties, each building a separation color from two
 * parts. A PdfExponentialFunction holds the tint transform; its four-entry C1 array gives the
 * output components at full tint. A PdfSeparationColorSpace pairs that function with a colorant
 * returned by XmlFileSite.SaveToolbox for an integer specific to the property. The finished color
 * space goes to the PdfPantoneColor constructor. The properties share no field or cache, so every
 * read creates a new function, color space and color, and the getters can be called in any order.
 */
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.PdfFunctions;

namespace Mivoza.Pdf.Graphics
{
	public partial class PdfPantoneColor : PdfSeparationColor
	{
		/// <summary>
		/// Gets the PANTONE 729 color.
		/// </summary>
		public static PdfPantoneColor PANTONE729
		{
			// Runs on every access with nothing cached, so two reads of PANTONE729 return distinct
			// objects. Changing the tint transform or colorant of one leaves the other and later
			// reads untouched.
			get
			{
				// A new function per call keeps one transform from being shared between colors.
				// Every getter here passes the same constructor flag.
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// In a PDF exponential function, C1 is the output at full tint. If C0 is all zeros
				// and the exponent is 1, a tint of 0.5 gives {0, 0.155, 0.31, 0.09}. The f suffix
				// makes these float literals widened to double, so 0.31f is stored as about
				// 0.3100000024, not exactly 0.31.
				tintTransform.C1 = new double[] { 0, 0.31f, 0.62f, 0.18f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				// The integer is passed unchanged and differs for every property. Whatever
				// SaveToolbox returns becomes the colorant of this separation space.
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262406);
				// The function is attached only after its C1 values are set, so the color space
				// receives the completed transform.
				colorSpace.TintTransform = tintTransform;
				// The color space is fully configured before the constructor gets it, so the
				// result does not depend on whether the constructor reads these properties at once
				// or later.
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 730 color.
		/// </summary>
		public static PdfPantoneColor PANTONE730
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Same layout as PANTONE729 with every nonzero component larger. The biggest step
				// is in the third (0.78 against 0.62).
				tintTransform.C1 = new double[] { 0, 0.38f, 0.78f, 0.29f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262433);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 731 color.
		/// </summary>
		public static PdfPantoneColor PANTONE731
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The entry 1 is an int literal converted to double exactly, unlike the float
				// entries beside it, so the third output reaches exactly 1 at full tint.
				tintTransform.C1 = new double[] { 0, 0.52f, 1, 0.54f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262460);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 732 color.
		/// </summary>
		public static PdfPantoneColor PANTONE732
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Keeps the third component at 1 like PANTONE731 and raises the second by 0.03 and
				// the fourth by 0.10.
				tintTransform.C1 = new double[] { 0, 0.55f, 1, 0.64f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262487);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7401 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7401
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// If C0 is zeros, the first and fourth outputs stay 0 at every tint. Only the
				// second and third rise with the tint.
				tintTransform.C1 = new double[] { 0, 0.04f, 0.18f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262514);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7402 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7402
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Same zero first and fourth entries as PANTONE7401, with larger second and third
				// values.
				tintTransform.C1 = new double[] { 0, 0.06f, 0.3f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262543);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7403 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7403
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The 0.5 has no f suffix, so it is an exact double, while 0.1f is widened from
				// float and carries a small extra fraction.
				tintTransform.C1 = new double[] { 0, 0.1f, 0.5, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262572);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7404 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7404
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Keeps the fourth entry at zero while the third climbs to 0.79f.
				tintTransform.C1 = new double[] { 0, 0.09f, 0.79f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262601);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7405 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7405
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The third component is 0.99f, just below the full 1 that PANTONE7406 uses.
				tintTransform.C1 = new double[] { 0, 0.1f, 0.99f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262630);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7406 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7406
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Here the third entry is the int 1, so it is exactly 1.0 after conversion.
				tintTransform.C1 = new double[] { 0, 0.18f, 1, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262659);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7407 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7407
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// This is the first color in the 74xx run with a nonzero fourth entry (0.11f).
				tintTransform.C1 = new double[] { 0, 0.22f, 0.85f, 0.11f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262688);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7408 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7408
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The 0.25 is an exact double literal, while 0.95f is widened from float.
				tintTransform.C1 = new double[] { 0, 0.25, 0.95f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262717);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7409 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7409
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Shares the third entry 0.95f with PANTONE7408 and raises only the second, from
				// 0.25 to 0.3f.
				tintTransform.C1 = new double[] { 0, 0.3f, 0.95f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262746);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7410 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7410
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Keeps PANTONE7409's second entry of 0.3f and lowers the third to 0.55f.
				tintTransform.C1 = new double[] { 0, 0.3f, 0.55f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262775);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7411 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7411
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Each entry is a literal, so editing one color's values never touches another
				// getter.
				tintTransform.C1 = new double[] { 0, 0.35f, 0.69f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262804);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7412 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7412
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Third entry at full strength and a small fourth entry (0.07f).
				tintTransform.C1 = new double[] { 0, 0.42f, 1, 0.07f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262833);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7413 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7413
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Compared with PANTONE7412, the second entry rises to 0.53f and the fourth drops
				// to 0.04f.
				tintTransform.C1 = new double[] { 0, 0.53f, 1, 0.04f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262862);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7414 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7414
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Again the third entry is the exact value 1, with second 0.46f and fourth 0.11f.
				tintTransform.C1 = new double[] { 0, 0.46f, 1, 0.11f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262891);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7415 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7415
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The second entry (0.18f) is larger than the third (0.15f). Earlier colors in
				// this run all have the third larger.
				tintTransform.C1 = new double[] { 0, 0.18f, 0.15f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262920);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7416 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7416
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Equal second and third entries, so under a linear transform these two outputs
				// match at every tint.
				tintTransform.C1 = new double[] { 0, 0.6f, 0.6f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262949);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7417 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7417
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Both 0.75 values are exact doubles, so the second and third outputs are exactly
				// equal at every tint.
				tintTransform.C1 = new double[] { 0, 0.75, 0.75, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(262978);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7418 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7418
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The second entry now leads the third (0.7f against 0.6f), with a small fourth
				// entry.
				tintTransform.C1 = new double[] { 0, 0.7f, 0.6f, 0.05f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263007);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7419 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7419
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// At half tint with zero C0 and exponent 1, this gives {0, 0.3, 0.225, 0.09} (to
				// float precision).
				tintTransform.C1 = new double[] { 0, 0.6f, 0.45f, 0.18f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263036);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7420 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7420
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The second entry 0.8f is almost twice the third 0.42f.
				tintTransform.C1 = new double[] { 0, 0.8f, 0.42f, 0.2f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263065);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7421 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7421
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The second entry is the exact int 1, paired with a fourth entry of 0.61f.
				tintTransform.C1 = new double[] { 0, 1, 0.3f, 0.61f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263094);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7422 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7422
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Small values only: at full tint no output exceeds 0.09f.
				tintTransform.C1 = new double[] { 0, 0.09f, 0.05f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263123);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7423 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7423
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The second entry 0.55f is more than twice the third 0.23f, with zero first and
				// fourth entries.
				tintTransform.C1 = new double[] { 0, 0.55f, 0.23f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263152);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7424 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7424
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The 0.75 is an exact double, while 0.3f is widened from float.
				tintTransform.C1 = new double[] { 0, 0.75, 0.3f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263181);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7425 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7425
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Like PANTONE7424 in its third entry, with a larger second entry and a fourth
				// entry of 0.07f.
				tintTransform.C1 = new double[] { 0, 0.9f, 0.3f, 0.07f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263210);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7426 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7426
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The second output reaches exactly 1 at full tint because the literal is the int
				// 1.
				tintTransform.C1 = new double[] { 0, 1, 0.45f, 0.18f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263239);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7427 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7427
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Shares the full second entry with PANTONE7426 and raises the third and fourth.
				tintTransform.C1 = new double[] { 0, 1, 0.65f, 0.28f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263268);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7428 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7428
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The fourth entry (0.55f) is larger than the third (0.45f).
				tintTransform.C1 = new double[] { 0, 0.8f, 0.45f, 0.55f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263297);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7429 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7429
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The third entry drops to 0.03f, leaving the second entry as the main output.
				tintTransform.C1 = new double[] { 0, 0.18f, 0.03f, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263326);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7430 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7430
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Moves the nonzero value into the first entry (0.02f) and zeroes the third and
				// fourth. The array order decides which output each value drives.
				tintTransform.C1 = new double[] { 0.02f, 0.31f, 0, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263355);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7431 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7431
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The first entry returns to zero and the third and fourth are small (0.02f and
				// 0.05f).
				tintTransform.C1 = new double[] { 0, 0.38f, 0.02f, 0.05f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263384);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7432 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7432
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Same shape as PANTONE7431, with a larger second entry and a fourth entry of
				// 0.1f.
				tintTransform.C1 = new double[] { 0, 0.55f, 0.03f, 0.1f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263413);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7433 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7433
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The 0.75 is an exact double, and the third and fourth entries are both 0.15f.
				tintTransform.C1 = new double[] { 0, 0.75, 0.15f, 0.15f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263442);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7434 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7434
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Compared with PANTONE7433, the second entry rises to 0.8f and the fourth to
				// 0.2f.
				tintTransform.C1 = new double[] { 0, 0.8f, 0.15f, 0.2f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263471);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7435 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7435
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Full second entry (int 1) with a third of 0.1f and a fourth of 0.35f.
				tintTransform.C1 = new double[] { 0, 1, 0.1f, 0.35f };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263500);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7436 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7436
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The first and second entries are nonzero and the third and fourth are zero, the
				// pattern the remaining colors follow.
				tintTransform.C1 = new double[] { 0.03f, 0.08f, 0, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263529);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7437 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7437
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Same pattern as PANTONE7436 with larger first and second values.
				tintTransform.C1 = new double[] { 0.06f, 0.2f, 0, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263558);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7438 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7438
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// If C0 is zeros and the exponent is 1, half tint gives about {0.075, 0.175, 0,
				// 0}.
				tintTransform.C1 = new double[] { 0.15f, 0.35f, 0, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263587);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7439 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7439
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Keeps PANTONE7438's second entry (0.35f) and raises the first to 0.2f.
				tintTransform.C1 = new double[] { 0.2f, 0.35f, 0, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263616);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7440 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7440
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Both leading entries rise again (0.3f and 0.4f), and the last two stay zero.
				tintTransform.C1 = new double[] { 0.3f, 0.4f, 0, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263645);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7441 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7441
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The 0.5 is an exact double, while 0.36f is widened from float.
				tintTransform.C1 = new double[] { 0.36f, 0.5, 0, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263674);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7442 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7442
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// Here 0.5 is the first entry and is exact, with 0.7f in the second.
				tintTransform.C1 = new double[] { 0.5, 0.7f, 0, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263703);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7443 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7443
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The first entry (0.06f) is slightly larger than the second (0.05f). In every
				// earlier color in this group, the second entry is larger.
				tintTransform.C1 = new double[] { 0.06f, 0.05f, 0, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263732);
				colorSpace.TintTransform = tintTransform;
				return new PdfPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Gets the PANTONE 7444 color.
		/// </summary>
		public static PdfPantoneColor PANTONE7444
		{
			get
			{
				PdfExponentialFunction tintTransform = new PdfExponentialFunction(true);
				// The first entry leads the second (0.2f against 0.17f). As with every property
				// here, a new color object is built on each read.
				tintTransform.C1 = new double[] { 0.2f, 0.17f, 0, 0 };
				PdfSeparationColorSpace colorSpace = new PdfSeparationColorSpace();
				colorSpace.Colorant = XmlFileSite.SaveToolbox(263761);
				colorSpace.TintTransform = tintTransform;
				// Like every getter here, this returns a new PdfPantoneColor built around its own
				// color space, so callers never share a color instance.
				return new PdfPantoneColor(colorSpace);
			}
		}
	}
}
