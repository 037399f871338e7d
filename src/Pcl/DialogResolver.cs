namespace Mivoza.Pdf.Pcl
{
	using Mivoza.Pdf.Graphics;

	/// <summary>
	/// Standard CID font (the Japanese, Korean and Chinese faces of PdfStandardFontFace from 100
	/// on) as PdfStandardFont and the font substitution create it.
	/// </summary>
	internal class DialogResolver : PdfStandardCidFont
	{
		/// <summary>
		/// Creates the font of a PdfStandardFontFace from 100 on.
		/// </summary>
		internal DialogResolver(PdfStandardFontFace fontFace, double size)
			: base(fontFace, size)
		{
		}

		/// <summary>
		/// Creates the font of a CID face.
		/// </summary>
		internal DialogResolver(StreamType face, double size)
			: base(face, size)
		{
		}
	}
}
