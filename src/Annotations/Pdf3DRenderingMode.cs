namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum Pdf3DRenderingMode
	{
		/// <summary>
		/// 
		/// </summary>
		Solid = 0,
		/// <summary>
		/// 
		/// </summary>
		SolidWireframe = 1,
		/// <summary>
		/// 
		/// </summary>
		Transparent = 2,
		/// <summary>
		/// 
		/// </summary>
		TransparentWireframe = 3,
		/// <summary>
		/// 
		/// </summary>
		BoundingBox = 4,
		/// <summary>
		/// 
		/// </summary>
		TransparentBoundingBox = 5,
		/// <summary>
		/// 
		/// </summary>
		TransparentBoundingBoxOutline = 6,
		/// <summary>
		/// 
		/// </summary>
		Wireframe = 7,
		/// <summary>
		/// 
		/// </summary>
		ShadedWireframe = 8,
		/// <summary>
		/// 
		/// </summary>
		HiddenWireframe = 9,
		/// <summary>
		/// 
		/// </summary>
		Vertices = 10,
		/// <summary>
		/// 
		/// </summary>
		ShadedVertices = 11,
		/// <summary>
		/// 
		/// </summary>
		Illustration = 12,
		/// <summary>
		/// 
		/// </summary>
		SolidOutline = 13,
		/// <summary>
		/// 
		/// </summary>
		ShadedIllustration = 14
	}
}
