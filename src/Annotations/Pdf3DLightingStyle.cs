namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum Pdf3DLightingStyle
	{
		/// <summary>
		/// 
		/// </summary>
		Artwork = 0,
		/// <summary>
		/// 
		/// </summary>
		None = 1,
		/// <summary>
		/// 
		/// </summary>
		White = 2,
		/// <summary>
		/// 
		/// </summary>
		Day = 3,
		/// <summary>
		/// 
		/// </summary>
		Night = 4,
		/// <summary>
		/// 
		/// </summary>
		Hard = 5,
		/// <summary>
		/// 
		/// </summary>
		Primary = 6,
		/// <summary>
		/// 
		/// </summary>
		Blue = 7,
		/// <summary>
		/// 
		/// </summary>
		Red = 8,
		/// <summary>
		/// 
		/// </summary>
		Cube = 9,
		/// <summary>
		/// 
		/// </summary>
		CAD = 10,
		/// <summary>
		/// 
		/// </summary>
		Headlamp = 11
	}
}
