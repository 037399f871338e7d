/*
 * Holds static lookup tables filled once, when the class is first used, mostly from strings
 * returned by XmlFileSite.SaveToolbox. optionsSet has 32 entries, while every other table has
 * eight entries or rows, so one index from 0 to 7 reaches a position in each of them. The fields
 * are neither readonly nor const, so code in the same assembly can replace entries, and every
 * reader then sees the change.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// Has no instance members; all data is reached through the static fields.
	/// </summary>
	internal class SymbolScope
	{
		/// <summary>
		/// Thirty-two strings, the only table here whose length is not eight.
		/// </summary>
		internal static string[] optionsSet =
		{
			XmlFileSite.SaveToolbox(267844), XmlFileSite.SaveToolbox(267877),
			XmlFileSite.SaveToolbox(267920), XmlFileSite.SaveToolbox(267967),
			XmlFileSite.SaveToolbox(268022), XmlFileSite.SaveToolbox(268049),
			XmlFileSite.SaveToolbox(268086), XmlFileSite.SaveToolbox(268127),
			XmlFileSite.SaveToolbox(268176), XmlFileSite.SaveToolbox(268217),
			XmlFileSite.SaveToolbox(268268), XmlFileSite.SaveToolbox(268323),
			XmlFileSite.SaveToolbox(268386), XmlFileSite.SaveToolbox(268419),
			XmlFileSite.SaveToolbox(268462), XmlFileSite.SaveToolbox(268509),
			XmlFileSite.SaveToolbox(268564), XmlFileSite.SaveToolbox(268603),
			XmlFileSite.SaveToolbox(268652), XmlFileSite.SaveToolbox(268705),
			XmlFileSite.SaveToolbox(268766), XmlFileSite.SaveToolbox(268791),
			XmlFileSite.SaveToolbox(268826), XmlFileSite.SaveToolbox(268865),
			XmlFileSite.SaveToolbox(268912), XmlFileSite.SaveToolbox(268937),
			XmlFileSite.SaveToolbox(268972), XmlFileSite.SaveToolbox(269011),
			XmlFileSite.SaveToolbox(269058), XmlFileSite.SaveToolbox(269085),
			XmlFileSite.SaveToolbox(269122), XmlFileSite.SaveToolbox(269163)
		};

		/// <summary>
		/// Eight rows of four strings; every row shares the same first entry and rows differ only
		/// in the later three.
		/// </summary>
		internal static string[][] managerInstance =
		{
			new string[] { XmlFileSite.SaveToolbox(140122), XmlFileSite.SaveToolbox(269212), XmlFileSite.SaveToolbox(158903),    XmlFileSite.SaveToolbox(269225) },
			new string[] { XmlFileSite.SaveToolbox(140122), XmlFileSite.SaveToolbox(269212), XmlFileSite.SaveToolbox(158903),    XmlFileSite.SaveToolbox(269250) },
			new string[] { XmlFileSite.SaveToolbox(140122), XmlFileSite.SaveToolbox(269212), XmlFileSite.SaveToolbox(164088),    XmlFileSite.SaveToolbox(269225) },
			new string[] { XmlFileSite.SaveToolbox(140122), XmlFileSite.SaveToolbox(269275), XmlFileSite.SaveToolbox(158922),    XmlFileSite.SaveToolbox(269225) },
			new string[] { XmlFileSite.SaveToolbox(140122), XmlFileSite.SaveToolbox(269275), XmlFileSite.SaveToolbox(158922),    XmlFileSite.SaveToolbox(269250) },
			new string[] { XmlFileSite.SaveToolbox(140122), XmlFileSite.SaveToolbox(269288), XmlFileSite.SaveToolbox(145876),    XmlFileSite.SaveToolbox(269225) },
			new string[] { XmlFileSite.SaveToolbox(140122), XmlFileSite.SaveToolbox(269288), XmlFileSite.SaveToolbox(145876),    XmlFileSite.SaveToolbox(269250) },
			new string[] { XmlFileSite.SaveToolbox(140122), XmlFileSite.SaveToolbox(269297), XmlFileSite.SaveToolbox(158903),    XmlFileSite.SaveToolbox(269250) }
		};

		/// <summary>
		/// Eight strings where positions 0 to 2, positions 3 and 4, and positions 5 and 6 come from
		/// the same SaveToolbox argument, and position 7 from its own.
		/// </summary>
		internal static string[] timerCount =
		{
			XmlFileSite.SaveToolbox(33816), XmlFileSite.SaveToolbox(33816),
			XmlFileSite.SaveToolbox(33816), XmlFileSite.SaveToolbox(33874),
			XmlFileSite.SaveToolbox(33874), XmlFileSite.SaveToolbox(33758),
			XmlFileSite.SaveToolbox(33758), XmlFileSite.SaveToolbox(33704)
		};

		/// <summary>
		/// Eight strings grouped the same way as timerCount: 0 to 2, 3 and 4, 5 and 6, then 7
		/// alone.
		/// </summary>
		internal static string[] handlerSet =
		{
			XmlFileSite.SaveToolbox(269304), XmlFileSite.SaveToolbox(269304),
			XmlFileSite.SaveToolbox(269304), XmlFileSite.SaveToolbox(269353),
			XmlFileSite.SaveToolbox(269353), XmlFileSite.SaveToolbox(269406),
			XmlFileSite.SaveToolbox(269406), XmlFileSite.SaveToolbox(269463)
		};

		/// <summary>
		/// Eight integers taking only the values 4 and 6.
		/// </summary>
		internal static int[] namesList =
		{
			4, 6,  4, 4,  6, 4,  6, 6
		};

		/// <summary>
		/// Eight strings, each from a distinct SaveToolbox argument.
		/// </summary>
		internal static string[] previousManager =
		{
			XmlFileSite.SaveToolbox(269564),    XmlFileSite.SaveToolbox(269603),
			XmlFileSite.SaveToolbox(269644),    XmlFileSite.SaveToolbox(269687),
			XmlFileSite.SaveToolbox(269724),    XmlFileSite.SaveToolbox(269759),
			XmlFileSite.SaveToolbox(269798),    XmlFileSite.SaveToolbox(269839),
		};

		/// <summary>
		/// Eight rows of eleven doubles; rows 3 to 7 hold identical values, and every row starts
		/// with 0 and ends with 1000 and 500.
		/// </summary>
		internal static double[][] currentLine =
		{
			new double[] { 0, 875, -125,  250, 718,  500, 93, 93, 689, 1000, 500 },
			new double[] { 0, 857, -143,  250, 718,  500, 93, 93, 702, 1000, 500 },
			new double[] { 0, 1317, -340,  250, 742,  501, 80,  0, 500, 1000, 500 },
			new double[] { 0, 880, -120,  250, 880,  616, 93, 93, 1000, 1000, 500 },
			new double[] { 0, 880, -120,  250, 880,  616, 93, 93, 1000, 1000, 500 },
			new double[] { 0, 880, -120,  250, 880,  616, 93, 93, 1000, 1000, 500 },
			new double[] { 0, 880, -120,  250, 880,  616, 93, 93, 1000, 1000, 500 },
			new double[] { 0, 880, -120,  250, 880,  616, 93, 93, 1000, 1000, 500 }
		};
	}
}
