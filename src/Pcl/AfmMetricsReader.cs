namespace Mivoza.Pdf.Pcl
{
	using System;
	using System.Globalization;
	using System.IO;
	using Mivoza.Pdf.Core.Encodings;

	/// <summary>
	/// Reads the metrics of a Type 1 font from its Adobe Font Metrics (AFM) file.
	/// </summary>
	internal class AfmMetricsReader
	{
		/// <summary>
		/// Reads the header keys and the CharMetrics section. A glyph's width goes to the
		/// WinAnsiEncoding code of its glyph name, which the font is written with; a name that
		/// encoding lacks keeps the code the file gives it, and glyphs without a code are skipped.
		/// Codes without a width take the width of the space.
		/// </summary>
		internal static Type1FontMetrics Read(Stream stream)
		{
			Type1FontMetrics metrics = new Type1FontMetrics();
			metrics.FontBoundingRectange = new double[4];
			metrics.FirstChar = 255;
			StreamReader reader = new StreamReader(stream, System.Text.Encoding.ASCII);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length < 2)
				{
					continue;
				}
				switch (parts[0])
				{
					case "FontName":
						metrics.FontName = parts[1];
						break;
					case "Ascender":
						metrics.Ascent = Number(parts[1]);
						break;
					case "Descender":
						metrics.Descent = Number(parts[1]);
						break;
					case "CapHeight":
						metrics.CapHeight = Number(parts[1]);
						break;
					case "XHeight":
						metrics.XHeight = Number(parts[1]);
						break;
					case "StdVW":
						metrics.StemV = Number(parts[1]);
						break;
					case "ItalicAngle":
						metrics.ItalicAngle = Number(parts[1]);
						break;
					case "IsFixedPitch":
						metrics.IsFixedPitch = parts[1] == "true";
						break;
					case "FontBBox":
						for (int i = 0; i < 4 && i + 1 < parts.Length; i++)
						{
							metrics.FontBoundingRectange[i] = Number(parts[i + 1]);
						}
						break;
					case "C":
						ReadCharMetric(line, metrics);
						break;
				}
			}
			double spaceWidth;
			metrics.DefaultWidth = metrics.CharMetricsDictionary.TryGetValue(32, out spaceWidth) ? spaceWidth : 0;
			return metrics;
		}

		/// <summary>
		/// Reads one "C code ; WX width ; N name ; ..." line.
		/// </summary>
		private static void ReadCharMetric(string line, Type1FontMetrics metrics)
		{
			int code = -1;
			double width = 0;
			string name = null;
			foreach (string entry in line.Split(';'))
			{
				string[] parts = entry.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length < 2)
				{
					continue;
				}
				if (parts[0] == "C")
				{
					code = (int)Number(parts[1]);
				}
				else if (parts[0] == "WX")
				{
					width = Number(parts[1]);
				}
				else if (parts[0] == "N")
				{
					name = parts[1];
				}
			}
			char c;
			if (name != null && PdfAdobeGlyphList.UnicodeByGlyphName.TryGetValue(name, out c) && PageService.Instance.HasCode(c))
			{
				code = PageService.Instance.Encode(c.ToString())[0];
			}
			if (code >= 0 && code < 256)
			{
				metrics.CharMetricsDictionary[code] = width;
				metrics.FirstChar = Math.Min(metrics.FirstChar, code);
				metrics.LastChar = Math.Max(metrics.LastChar, code);
			}
		}

		private static double Number(string text)
		{
			return double.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
