namespace Mivoza.Pdf.Pcl
{
	using Mivoza.Pdf.Core.Encodings;

	/// <summary>
	/// Two-byte encoding (Identity-H): every code takes two bytes, high byte first. A code has text
	/// only where one was set.
	/// </summary>
	internal class ConnectionContext : PdfEncoding
	{
		/// <summary>
		/// Writes each character's value as a two-byte code.
		/// </summary>
		internal override byte[] Encode(string text)
		{
			byte[] bytes = new byte[text.Length * 2];
			for (int i = 0; i < text.Length; i++)
			{
				bytes[2 * i] = (byte)(text[i] >> 8);
				bytes[2 * i + 1] = (byte)text[i];
			}
			return bytes;
		}

		/// <summary>
		/// Decodes the bytes in pairs; an odd last byte is left out.
		/// </summary>
		internal override string Decode(byte[] data, int offset, int count)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder(count / 2);
			for (int i = offset; i + 1 < offset + count; i += 2)
			{
				builder.Append(this.GetCharacters((data[i] << 8) | data[i + 1]));
			}
			return builder.ToString();
		}
	}
}
