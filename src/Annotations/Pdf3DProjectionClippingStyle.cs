namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum Pdf3DProjectionClippingStyle
	{
		/// <summary>
		/// 
		/// </summary>
		ExplicitNearFar = 0,
		/// <summary>
		/// 
		/// </summary>
		AutomaticNearFar = 1
	}
}
