/*
 * Runs page transforms on one page, which is checked for null at construction. Each transform gets
 * this page as its Context and then runs TransformContent, so one instance can apply several
 * transforms in turn.
 */
using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Transforms
{
	/// <summary>
	/// 
	/// </summary>
	public class PdfPageTransformer
	{
		private PdfPage baseContext;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="page"></param>
		public PdfPageTransformer(PdfPage page)
		{
			if (page == null)
			{
				throw new ArgumentNullException(XmlFileSite.SaveToolbox(296085));
			}
			this.baseContext = page;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pageTransform"></param>
		public void ApplyTransform(PdfPageTransform pageTransform)
		{
			pageTransform.Context = this.baseContext;
			pageTransform.TransformContent();
		}
	}
}
