/*
 * Converts between .NET strings, numbers and dates and their byte or text forms, with no shared
 * state. EncodeString and DecodeString are a pair: text that PdfEncoding.RequiresUnicode flags is
 * written as UTF-16 big-endian behind an FE FF mark, and DecodeString looks for that mark, or FF
 * FE, before handing the bytes to PageService.Instance. FormatPdfDate and ParsePdfDate use the
 * same prefix and date format strings, so a formatted date parses back.
 */
using System;
using Mivoza.Pdf.Core.Encodings;
using System.Globalization;
using System.Text;

namespace Mivoza.Pdf.Pcl
{
	internal class VectorDictionary
	{
		/// <summary>
		/// Returns null for null input; otherwise either a UTF-16 big-endian string with a byte
		/// order mark or the bytes from PageService.Instance.
		/// </summary>
		internal static byte[] EncodeString(string text)
		{
			byte[] bytes = null;

			if (text != null)
			{
				if (PdfEncoding.RequiresUnicode(text))
				{
					// Two bytes per UTF-16 code unit plus two for the mark, so "ab" needs 6 bytes;
					// GetBytes fills the array from index 2.
					bytes = new byte[text.Length * 2 + 2];
					// The FE FF prefix lets DecodeString recognise the big-endian form when the
					// bytes are read back.
					bytes[0] = 0xFE;
					bytes[1] = 0xFF;
					Encoding.BigEndianUnicode.GetBytes(text, 0, text.Length, bytes, 2);
				}
				else
				{
					bytes = PageService.Instance.Encode(text);
				}
			}

			return bytes;
		}

		/// <summary>
		/// Returns an empty string for null data or a non-positive count; anything without a
		/// recognised byte order mark goes to PageService.Instance.
		/// </summary>
		internal static string DecodeString(byte[] data, int offset, int count)
		{
			if (data != null && count > 0)
			{
				if (data.Length >= offset + count)
				{
					// The mark check needs two bytes at offset; with fewer, the bytes go straight
					// to PageService.
					if (offset + 1 < data.Length)
					{
						if (data[offset] == 0xFE && data[offset + 1] == 0xFF)
						{
							// count - 2 leaves the mark out, so offset 0 and count 6 decode bytes
							// 2 to 5.
							return Encoding.BigEndianUnicode.GetString(data, offset + 2, count - 2);
						}

						// The little-endian mark is also accepted, though EncodeString never
						// writes it.
						if (data[offset] == 0xFF && data[offset + 1] == 0xFE)
						{
							return Encoding.Unicode.GetString(data, offset + 2, count - 2);
						}
					}

					return PageService.Instance.Decode(data, offset, count);
				}

				return PageService.Instance.Decode(data, offset, count);
			}
			return "";
		}

		internal static string FormatBytes(byte[] data)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(XmlFileSite.SaveToolbox(35826));
			if (data != null)
			{
				for (int i = 0; i < data.Length; ++i)
				{
					builder.AppendFormat(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(35811), data[i]);
				}
			}
			builder.Append(XmlFileSite.SaveToolbox(35829));
			return builder.ToString();
		}

		internal static double ParseNumber(byte[] data, int offset, int count)
		{
			double value = 0;
			double scale = 1;
			// Scans right to left, adding each digit times a scale that grows tenfold; '.' divides
			// what has been gathered by the scale and resets it, and '-' negates it. For "-12.5":
			// 5, then '.' gives 0.5, then 2.5, then 12.5, then -12.5. Spaces, CR, LF and any other
			// bytes are skipped.
			for (int i = offset + count - 1; i >= offset; --i)
			{
				switch (data[i])
				{
					case 10:
					case 13:
					case 32:
						break;
					case 46:
						value /= scale;
						scale = 1;
						break;
					case 45:
						value = -value;
						break;
					case 48:
					case 49:
					case 50:
					case 51:
					case 52:
					case 53:
					case 54:
					case 55:
					case 56:
					case 57:
						value += (data[i] - 48) * scale;
						scale *= 10.0;
						break;
				}
			}
			return value;
		}

		internal static string FormatDate(DateTime date)
		{
			// A MinValue date is replaced by the current local time before formatting.
			if (date == DateTime.MinValue)
			{
				date = DateTime.Now;
			}

			string result = date.ToString(XmlFileSite.SaveToolbox(175320), CultureInfo.InvariantCulture);
			TimeSpan utcOffset = BitmapLayout.GetUtcOffset(date);
			// The sign comes from Ticks and the parts are made positive, so an offset of -5:30 is
			// written with the negative sign, 5 hours and 30 minutes.
			string sign = utcOffset.Ticks < 0 ? XmlFileSite.SaveToolbox(172318) : XmlFileSite.SaveToolbox(164103);
			int hours = utcOffset.Hours < 0 ? -utcOffset.Hours : utcOffset.Hours;
			int minutes = utcOffset.Minutes < 0 ? -utcOffset.Minutes : utcOffset.Minutes;
			result = result + sign + hours.ToString(XmlFileSite.SaveToolbox(145886), CultureInfo.InvariantCulture) + XmlFileSite.SaveToolbox(172300) + minutes.ToString(XmlFileSite.SaveToolbox(145886), CultureInfo.InvariantCulture);

			return result;
		}

		internal static string FormatPdfDate(DateTime date)
		{
			if (date == DateTime.MinValue)
			{
				date = DateTime.Now;
			}

			// Like FormatDate, this format call uses the invariant culture.
			string result = XmlFileSite.SaveToolbox(175359) + date.ToString(XmlFileSite.SaveToolbox(175364), CultureInfo.InvariantCulture);
			TimeSpan utcOffset = BitmapLayout.GetUtcOffset(date);
			string sign = utcOffset.Ticks < 0 ? XmlFileSite.SaveToolbox(172318) : XmlFileSite.SaveToolbox(164103);
			int hours = utcOffset.Hours < 0 ? -utcOffset.Hours : utcOffset.Hours;
			int minutes = utcOffset.Minutes < 0 ? -utcOffset.Minutes : utcOffset.Minutes;
			result = result + sign + hours.ToString(XmlFileSite.SaveToolbox(145886), CultureInfo.InvariantCulture) + XmlFileSite.SaveToolbox(172522) + minutes.ToString(XmlFileSite.SaveToolbox(145886), CultureInfo.InvariantCulture) + XmlFileSite.SaveToolbox(172522);

			return result;
		}

		internal static DateTime ParsePdfDate(string text)
		{
			DateTime result = DateTime.MinValue;

			if (text != "" && text != null)
			{
				if (text.StartsWith(XmlFileSite.SaveToolbox(175359)))
				{
					// Drops the two-character prefix that FormatPdfDate writes.
					text = text.Substring(2);
				}

				// The date part must contain no '+', '-' or 'Z', since everything from the first
				// of these is split off as the zone.
				int zoneIndex = text.IndexOfAny(new char[] { '+', '-', 'Z' });
				string zone = "";

				if (zoneIndex != -1)
				{
					zone = text.Substring(zoneIndex);
					text = text.Substring(0, zoneIndex);
				}

				int sign = 1;

				if (zone.Length > 0 && !zone.StartsWith(XmlFileSite.SaveToolbox(51033)))
				{
					if (zone.StartsWith(XmlFileSite.SaveToolbox(172318)))
					{
						sign = -1;
					}

					// Drops the sign character and removes separators so that only the zone digits
					// remain.
					zone = zone.Substring(1);
					zone = zone.Replace(XmlFileSite.SaveToolbox(172522), "");
				}
				else
				{
					zone = XmlFileSite.SaveToolbox(145930);
				}

				try
				{
					result = DateTime.ParseExact(text, XmlFileSite.SaveToolbox(175364), CultureInfo.InvariantCulture);
					// A zone of fewer than four digits (HHmm) once separators are removed throws
					// here, and the parsed date is kept without the zone offset.
					int hourOffset = sign * int.Parse(zone.Substring(0, 2));
					int minuteOffset = sign * int.Parse(zone.Substring(2, 2));
					// Subtracting the zone turns the parsed wall time into UTC, e.g. 12:00 at
					// +02:00 becomes 10:00; ToLocalTime treats that unspecified-kind value as UTC.
					result = result.AddHours(-hourOffset);
					result = result.AddMinutes(-minuteOffset);
					result = result.ToLocalTime();
				}
				catch { }
			}
			// MinValue comes back for null or empty text, or when ParseExact fails.
			return result;
		}
	}
}
