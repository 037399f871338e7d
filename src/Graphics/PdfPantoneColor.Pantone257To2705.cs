/*
 * Supplies a fixed set of named spot colors as static properties of PdfPantoneColor. Each getter
 * builds a PdfSeparationColorSpace that pairs a colorant name with a PdfExponentialFunction tint
 * transform, then wraps it in a new PdfPantoneColor. Entries differ only in the name string and
 * the four-value C1 array. No state is shared between properties, and reads may happen in any
 * order.
 */
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.PdfFunctions;

namespace Mivoza.Pdf.Graphics
{
	public partial class PdfPantoneColor : PdfSeparationColor
	{
		/// <summary>
		/// Expression-bodied getter: every read of PANTONE257 runs the constructor again, so two
		/// reads return two distinct objects. Reference equality between reads is false, and
		/// changing one instance leaves later reads untouched. Keep the returned object when the
		/// same instance is needed more than once.
		/// </summary>
		public static PdfPantoneColor PANTONE257 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 257 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.14000000059604645, 0.3400000035762787, 0.0, 0.0 }
			}
		});

		/// <summary>
		/// At full tint the outputs are about {0.43, 0.76, 0, 0}. Compared with 257's {0.14, 0.34,
		/// 0, 0}, the first two components grow along the series while the last two stay zero.
		/// </summary>
		public static PdfPantoneColor PANTONE258 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 258 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.4300000071525574, 0.7599999904632568, 0.0, 0.0 }
			}
		});

		/// <summary>
		/// This is the first entry with a nonzero fourth value: {0.55, 1.0, 0, 0.15}. Its second
		/// component sits at 1.0, the top of the unit range. Through 262 the second stays at 1.0
		/// while the fourth rises 0.15, 0.26, 0.40, 0.55.
		/// </summary>
		public static PdfPantoneColor PANTONE259 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 259 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.550000011920929, 1.0, 0.0, 0.15000000596046448 }
			}
		});

		public static PdfPantoneColor PANTONE260 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 260 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.5199999809265137, 1.0, 0.0, 0.25999999046325684 }
			}
		});

		public static PdfPantoneColor PANTONE261 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 261 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.47999998927116394, 1.0, 0.0, 0.4000000059604645 }
			}
		});

		public static PdfPantoneColor PANTONE262 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 262 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.44999998807907104, 1.0, 0.0, 0.550000011920929 }
			}
		});

		/// <summary>
		/// Properties are grouped by final digit rather than sorted numerically. After 262 the list
		/// jumps to 2562 through 2622, then the 2563 and 2567 groups, then back to 263. A new ink
		/// belongs in its group, not beside its numeric neighbour.
		/// </summary>
		public static PdfPantoneColor PANTONE2562 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2562 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.1899999976158142, 0.3499999940395355, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2572 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2572 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.30000001192092896, 0.4699999988079071, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2582 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2582 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.46000000834465027, 0.7200000286102295, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2592 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2592 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.6000000238418579, 0.8999999761581421, 0.0, 0.0 }
			}
		});

		/// <summary>
		/// The fourth component turns nonzero here, at 0.03, once the second reaches 1.0. By 2622
		/// it climbs to 0.46 while the second eases back to 0.98.
		/// </summary>
		public static PdfPantoneColor PANTONE2602 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2602 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.6299999952316284, 1.0, 0.0, 0.029999999329447746 }
			}
		});

		public static PdfPantoneColor PANTONE2612 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2612 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.6399999856948853, 1.0, 0.0, 0.14000000059604645 }
			}
		});

		public static PdfPantoneColor PANTONE2622 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2622 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.5699999928474426, 0.9800000190734863, 0.0, 0.46000000834465027 }
			}
		});

		/// <summary>
		/// Every C1 in this block has 0.0 in its third slot, so at full tint the third output is
		/// zero for all inks listed here.
		/// </summary>
		public static PdfPantoneColor PANTONE2563 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2563 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.2199999988079071, 0.33000001311302185, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2573 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2573 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.30000001192092896, 0.4300000071525574, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2583 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2583 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.46000000834465027, 0.6299999952316284, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2593 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2593 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.6100000143051147, 0.8899999856948853, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2603 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2603 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.6899999976158142, 1.0, 0.0, 0.019999999552965164 }
			}
		});

		public static PdfPantoneColor PANTONE2613 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2613 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.6299999952316284, 1.0, 0.0, 0.15000000596046448 }
			}
		});

		public static PdfPantoneColor PANTONE2623 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2623 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.5899999737739563, 1.0, 0.0, 0.3199999928474426 }
			}
		});

		public static PdfPantoneColor PANTONE2567 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2567 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.28999999165534973, 0.36000001430511475, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2577 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2577 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.4000000059604645, 0.44999998807907104, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2587 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2587 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.5899999737739563, 0.6600000262260437, 0.0, 0.0 }
			}
		});

		/// <summary>
		/// {0.85, 1.0, 0, 0} shows that a second component of 1.0 does not force a nonzero fourth.
		/// Unlike 259, this entry keeps the fourth at zero.
		/// </summary>
		public static PdfPantoneColor PANTONE2597 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2597 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.8500000238418579, 1.0, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2607 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2607 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.8100000023841858, 1.0, 0.0, 0.07000000029802322 }
			}
		});

		public static PdfPantoneColor PANTONE2617 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2617 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.7900000214576721, 1.0, 0.0, 0.15000000596046448 }
			}
		});

		public static PdfPantoneColor PANTONE2627 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2627 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.7699999809265137, 1.0, 0.0, 0.3100000023841858 }
			}
		});

		/// <summary>
		/// This entry has the smallest first and second components in the block, {0.10, 0.14, 0,
		/// 0}, so it gives the lowest full-tint values of any ink here.
		/// </summary>
		public static PdfPantoneColor PANTONE263 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 263 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.10000000149011612, 0.14000000059604645, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE264 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 264 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.25999999046325684, 0.2800000011920929, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE265 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 265 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.5400000214576721, 0.5600000023841858, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE266 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 266 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.7900000214576721, 0.8999999761581421, 0.0, 0.0 }
			}
		});

		/// <summary>
		/// From 266 at {0.79, 0.90, 0, 0} to 267 at {0.89, 1.0, 0, 0}, the second component reaches
		/// its 1.0 ceiling. Darker inks after this add to the fourth instead: 0.12 for 268 and 0.33
		/// for 269.
		/// </summary>
		public static PdfPantoneColor PANTONE267 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 267 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.8899999856948853, 1.0, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE268 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 268 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.8199999928474426, 1.0, 0.0, 0.11999999731779099 }
			}
		});

		public static PdfPantoneColor PANTONE269 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 269 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.7799999713897705, 1.0, 0.0, 0.33000001311302185 }
			}
		});

		/// <summary>
		/// From 2635 through 2665, and again for 270 through 272 and 2705, the first component
		/// exceeds the second, e.g. {0.28, 0.27, 0, 0}. This is the reverse of the 257 through 2627
		/// entries, where the second is always the larger.
		/// </summary>
		public static PdfPantoneColor PANTONE2635 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2635 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.2800000011920929, 0.27000001072883606, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2645 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2645 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.4000000059604645, 0.36000001430511475, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2655 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2655 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.5400000214576721, 0.49000000953674316, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE2665 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2665 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.6200000047683716, 0.6000000238418579, 0.0, 0.0 }
			}
		});

		/// <summary>
		/// {0.96, 1.0, 0, 0.10}: the first component nearly matches the second here. 2695 keeps the
		/// same first two values apart from 0.91 and raises the fourth to 0.49.
		/// </summary>
		public static PdfPantoneColor PANTONE2685 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2685 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.9599999785423279, 1.0, 0.0, 0.10000000149011612 }
			}
		});

		public static PdfPantoneColor PANTONE2695 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2695 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.9100000262260437, 1.0, 0.0, 0.49000000953674316 }
			}
		});

		public static PdfPantoneColor PANTONE270 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 270 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.3100000023841858, 0.27000001072883606, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE271 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 271 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.4300000071525574, 0.3700000047683716, 0.0, 0.0 }
			}
		});

		public static PdfPantoneColor PANTONE272 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 272 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.5799999833106995, 0.47999998927116394, 0.0, 0.0 }
			}
		});

		/// <summary>
		/// This is the first entry whose first component reaches 1.0: {1.0, 0.96, 0, 0.08}.
		/// </summary>
		public static PdfPantoneColor PANTONE273 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 273 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 1.0, 0.9599999785423279, 0.0, 0.07999999821186066 }
			}
		});

		/// <summary>
		/// Both leading components are 1.0 here, so 274 and 276 differ only in the fourth value,
		/// 0.28 against 0.58. Their full-tint outputs are told apart by that slot alone.
		/// </summary>
		public static PdfPantoneColor PANTONE274 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 274 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 1.0, 1.0, 0.0, 0.2800000011920929 }
			}
		});

		public static PdfPantoneColor PANTONE275 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 275 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.9800000190734863, 1.0, 0.0, 0.4300000071525574 }
			}
		});

		public static PdfPantoneColor PANTONE276 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 276 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 1.0, 1.0, 0.0, 0.5799999833106995 }
			}
		});

		/// <summary>
		/// This is the last entry in the block: {0.40, 0.30, 0, 0} at full tint. As with every
		/// property here, its name string and C1 are the only values that make it differ from its
		/// neighbours.
		/// </summary>
		public static PdfPantoneColor PANTONE2705 => new PdfPantoneColor(new PdfSeparationColorSpace
		{
			Colorant = "PANTONE 2705 C",
			TintTransform = new PdfExponentialFunction(true)
			{
				C1 = new double[4] { 0.4000000059604645, 0.30000001192092896, 0.0, 0.0 }
			}
		});
	}
}
