namespace Mivoza.Pdf.Core.Encodings
{
	using System.Collections.Generic;
	using Mivoza.Pdf.Pcl;

	/// <summary>
	/// Maps the character codes of a font to Unicode text and back. The base class holds a plain
	/// code to text map, one byte a code; the encodings derived from it bring their own tables.
	/// </summary>
	public class PdfEncoding
	{
		private Dictionary<int, string> codeMap = new Dictionary<int, string>();
		private string name;

		/// <summary>
		/// Initializes an encoding without a name, for the encodings derived from it.
		/// </summary>
		internal PdfEncoding()
		{
		}

		/// <summary>
		/// Initializes an empty encoding that text extraction finds by name, through
		/// <see cref="Mivoza.Pdf.Content.PdfContentExtractor.Encodings"/>, for fonts whose Encoding
		/// entry gives that name.
		/// </summary>
		/// <param name="name">The encoding name as the font's Encoding entry writes it, with its
		/// leading slash, as in a <see cref="Mivoza.Pdf.Core.Cos.PdfCosName"/>.</param>
		public PdfEncoding(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Gets or sets the encoding name, with the leading slash, that a font's Encoding entry
		/// names.
		/// </summary>
		internal string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		/// <summary>
		/// Returns the characters of a code, or null when the code has none.
		/// </summary>
		internal virtual char[] GetCharacters(int code)
		{
			string text;
			return this.codeMap.TryGetValue(code, out text) ? text.ToCharArray() : null;
		}

		/// <summary>
		/// Sets the text of a code, replacing what the code had.
		/// </summary>
		internal virtual void SetCodeText(int code, string text)
		{
			this.codeMap[code] = text;
		}

		/// <summary>
		/// Gives a character code its text, replacing what the code had.
		/// </summary>
		/// <param name="code">The character code, one byte.</param>
		/// <param name="text">The text the code stands for.</param>
		public void Add(int code, string text)
		{
			this.SetCodeText(code, text);
		}

		/// <summary>
		/// Encodes text, one byte a character; a character that no code maps to becomes '?'.
		/// </summary>
		internal virtual byte[] Encode(string text)
		{
			byte[] bytes = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
			{
				bytes[i] = (byte)'?';
				foreach (KeyValuePair<int, string> entry in this.codeMap)
				{
					if (entry.Key < 256 && entry.Value.Length == 1 && entry.Value[0] == text[i])
					{
						bytes[i] = (byte)entry.Key;
						break;
					}
				}
			}
			return bytes;
		}

		/// <summary>
		/// Encodes text into buffer and returns the number of bytes written.
		/// </summary>
		internal int Encode(string text, byte[] buffer)
		{
			byte[] bytes = this.Encode(text);
			System.Array.Copy(bytes, buffer, bytes.Length);
			return bytes.Length;
		}

		/// <summary>
		/// Decodes all of the bytes.
		/// </summary>
		internal string Decode(byte[] data)
		{
			return this.Decode(data, 0, data.Length);
		}

		/// <summary>
		/// Decodes count bytes from offset, one byte a code; codes without text are left out.
		/// </summary>
		internal virtual string Decode(byte[] data, int offset, int count)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder(count);
			for (int i = offset; i < offset + count; i++)
			{
				builder.Append(this.GetCharacters(data[i]));
			}
			return builder.ToString();
		}

		/// <summary>
		/// Returns the shared encoding of a font's Encoding name; an unknown name gives
		/// WinAnsiEncoding.
		/// </summary>
		internal static PdfEncoding FromName(string encodingName)
		{
			switch (encodingName)
			{
				case "/MacRomanEncoding":
					return ActivatorInvoker.Instance;
				case "/StandardEncoding":
					return SymbolCollection.Instance;
				case "/Identity-H":
				case "/Identity-V":
					return new ConnectionContext();
				default:
					return PageService.Instance;
			}
		}

		/// <summary>
		/// Tells whether the text holds a character that WinAnsiEncoding cannot write, so that it
		/// must be written as UTF-16.
		/// </summary>
		internal static bool RequiresUnicode(string text)
		{
			for (int i = 0; i < text.Length; i++)
			{
				if (!PageService.Instance.HasCode(text[i]))
				{
					return true;
				}
			}
			return false;
		}
	}
}
