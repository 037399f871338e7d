namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum Pdf3DProjectionOrthoScaleStrategy
	{
		/// <summary>
		/// 
		/// </summary>
		Width = 0,
		/// <summary>
		/// 
		/// </summary>
		Height = 1,
		/// <summary>
		/// 
		/// </summary>
		Min = 2,
		/// <summary>
		/// 
		/// </summary>
		Max = 3,
		/// <summary>
		/// 
		/// </summary>
		Absolute = 4
	}
}
