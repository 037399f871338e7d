namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// Represents PdfFileAttachmentAnnotation icon names.
	/// </summary>
	public class PdfFileAttachmentAnnotationName
	{
		/// <summary>
		/// Paperclip.
		/// </summary>
		public const string Paperclip = "Paperclip";
		/// <summary>
		/// Graph.
		/// </summary>
		public const string Graph = "Graph";
		/// <summary>
		/// Push Pin.
		/// </summary>
		public const string PushPin = "PushPin";
		/// <summary>
		/// Tag.
		/// </summary>
		public const string Tag = "Tag";

		/// <summary>
		/// The private constructor means this class only holds constants and cannot be created.
		/// </summary>
		private PdfFileAttachmentAnnotationName()
		{ }

		/// <summary>
		/// The match is exact and case-sensitive; only these four names make IconName rebuild the
		/// appearance.
		/// </summary>
		internal static bool IsStandardName(string optionsSet)
		{
			return ((optionsSet == Paperclip)
			        || (optionsSet == Graph)
			        || (optionsSet == PushPin)
			        || (optionsSet == Tag));
		}
	}
}
