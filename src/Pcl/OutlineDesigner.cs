namespace Mivoza.Pdf.Pcl
{
	using System.Collections.Generic;
	using Mivoza.Pdf.Core.Encodings;

	/// <summary>
	/// Single-byte encoding read from a table of 256 characters; '\0' marks an unused code. Codes
	/// given several characters (a Differences ligature) are kept in the base map.
	/// </summary>
	internal class OutlineDesigner : PdfEncoding
	{
		private char[] table = new char[256];
		private Dictionary<char, byte> codes;

		/// <summary>
		/// Creates the table with the codes first to last mapped to the same character value.
		/// </summary>
		internal OutlineDesigner(int first, int last)
		{
			for (int i = first; i <= last; i++)
			{
				this.table[i] = (char)i;
			}
		}

		/// <summary>
		/// Writes the characters of text to the table from code start on.
		/// </summary>
		protected void SetRange(int start, string text)
		{
			text.CopyTo(0, this.table, start, text.Length);
			this.codes = null;
		}

		/// <summary>
		/// Tells whether a code writes the character.
		/// </summary>
		internal bool HasCode(char c)
		{
			return this.Codes.ContainsKey(c);
		}

		/// <summary>
		/// The table read backwards; the lowest code wins where two codes give one character.
		/// </summary>
		private Dictionary<char, byte> Codes
		{
			get
			{
				if (this.codes == null)
				{
					Dictionary<char, byte> reverse = new Dictionary<char, byte>();
					for (int i = 255; i >= 0; i--)
					{
						if (this.table[i] != '\0' || i == 0)
						{
							reverse[this.table[i]] = (byte)i;
						}
					}
					this.codes = reverse;
				}
				return this.codes;
			}
		}

		/// <summary>
		/// Returns the table character of a code, or the base map's text for a code given several
		/// characters.
		/// </summary>
		internal override char[] GetCharacters(int code)
		{
			char[] text = base.GetCharacters(code);
			if (text == null && code >= 0 && code < 256 && (this.table[code] != '\0' || code == 0))
			{
				text = new char[] { this.table[code] };
			}
			return text;
		}

		/// <summary>
		/// A single character goes to the table; longer text goes to the base map.
		/// </summary>
		internal override void SetCodeText(int code, string text)
		{
			if (code >= 0 && code < 256 && text.Length == 1)
			{
				this.table[code] = text[0];
				this.codes = null;
			}
			else
			{
				base.SetCodeText(code, text);
			}
		}

		/// <summary>
		/// Encodes text one byte a character; a character that no code writes becomes '?'.
		/// </summary>
		internal override byte[] Encode(string text)
		{
			Dictionary<char, byte> reverse = this.Codes;
			byte[] bytes = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
			{
				byte code;
				bytes[i] = reverse.TryGetValue(text[i], out code) ? code : (byte)'?';
			}
			return bytes;
		}
	}
}
