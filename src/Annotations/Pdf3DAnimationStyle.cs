namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum Pdf3DAnimationStyle
	{
		/// <summary>
		/// 
		/// </summary>
		None = 0,
		/// <summary>
		/// 
		/// </summary>
		Linear = 1,
		/// <summary>
		/// 
		/// </summary>
		Oscillating = 2
	}
}
