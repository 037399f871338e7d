namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum Pdf3DActivationState
	{
		/// <summary>
		/// 
		/// </summary>
		Instantiated = 0,
		/// <summary>
		/// 
		/// </summary>
		Live = 1
	}
}
