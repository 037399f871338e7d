namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum Pdf3DActivationMode
	{
		/// <summary>
		/// 
		/// </summary>
		PageOpen = 0,
		/// <summary>
		/// 
		/// </summary>
		PageVisible = 1,
		/// <summary>
		/// 
		/// </summary>
		ExplicitActivation = 2
	}
}
