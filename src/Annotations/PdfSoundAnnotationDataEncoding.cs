namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfSoundAnnotationDataEncoding
	{
		/// <summary>
		/// 
		/// </summary>
		Raw = 0,
		/// <summary>
		/// 
		/// </summary>
		Signed = 1,
		/// <summary>
		/// 
		/// </summary>
		MuLaw = 2,
		/// <summary>
		/// 
		/// </summary>
		ALaw = 3
	}
}
