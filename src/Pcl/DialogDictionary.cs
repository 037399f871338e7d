namespace Mivoza.Pdf.Pcl
{
	using System.Collections.Generic;
	using Mivoza.Pdf.Core.Encodings;

	/// <summary>
	/// Encoding read from a ToUnicode CMap: the code to text map, and for each code whether it was
	/// written with one byte or with two, so that text is split into codes the way the CMap reads.
	/// </summary>
	internal class DialogDictionary : PdfEncoding
	{
		private HashSet<int> oneByteCodes = new HashSet<int>();
		private HashSet<int> twoByteCodes = new HashSet<int>();

		/// <summary>
		/// Records the byte length of a code; lengths other than one count as two.
		/// </summary>
		internal void SetCodeLength(int code, int length)
		{
			if (length == 1)
			{
				this.oneByteCodes.Add(code);
			}
			else
			{
				this.twoByteCodes.Add(code);
			}
		}

		/// <summary>
		/// Tells whether the CMap holds the code as a one-byte code.
		/// </summary>
		internal bool IsOneByteCode(int code)
		{
			return this.oneByteCodes.Contains(code);
		}

		/// <summary>
		/// Tells whether the CMap holds the code as a two-byte code.
		/// </summary>
		internal bool IsTwoByteCode(int code)
		{
			return this.twoByteCodes.Contains(code);
		}
	}
}
