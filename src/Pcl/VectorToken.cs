namespace Mivoza.Pdf.Pcl
{
	using Mivoza.Pdf.Core.Encodings;

	/// <summary>
	/// Mixed one- and two-byte encoding: a byte below 128 is an ASCII code of its own, a higher byte
	/// starts a two-byte code. Two-byte codes have text only where one was set.
	/// </summary>
	internal class VectorToken : PdfEncoding
	{
		/// <summary>
		/// Returns the text set for the code, else ASCII for a code below 128.
		/// </summary>
		internal override char[] GetCharacters(int code)
		{
			char[] text = base.GetCharacters(code);
			if (text == null && code >= 0 && code < 128)
			{
				text = new char[] { (char)code };
			}
			return text;
		}

		/// <summary>
		/// Decodes a byte below 128 alone and any other byte with the next one.
		/// </summary>
		internal override string Decode(byte[] data, int offset, int count)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder(count);
			for (int i = offset; i < offset + count; i++)
			{
				int code = data[i];
				if (code >= 128 && i + 1 < offset + count)
				{
					code = (code << 8) | data[++i];
				}
				builder.Append(this.GetCharacters(code));
			}
			return builder.ToString();
		}
	}
}
