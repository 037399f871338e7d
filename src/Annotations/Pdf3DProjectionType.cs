namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum Pdf3DProjectionType
	{
		/// <summary>
		/// 
		/// </summary>
		Orthographic = 0,
		/// <summary>
		/// 
		/// </summary>
		Perspective = 1
	}
}
