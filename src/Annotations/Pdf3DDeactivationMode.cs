namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum Pdf3DDeactivationMode
	{
		/// <summary>
		/// 
		/// </summary>
		PageClose = 0,
		/// <summary>
		/// 
		/// </summary>
		PageInvisible = 1,
		/// <summary>
		/// 
		/// </summary>
		ExplicitDeactivation = 2
	}
}
