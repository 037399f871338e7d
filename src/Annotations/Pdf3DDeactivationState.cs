namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum Pdf3DDeactivationState
	{
		/// <summary>
		/// 
		/// </summary>
		Uninstantiated = 0,
		/// <summary>
		/// 
		/// </summary>
		Instantiated = 1,
		/// <summary>
		/// 
		/// </summary>
		Live = 2
	}
}
