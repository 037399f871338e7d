using Mivoza.Pdf.Core.Exceptions;


namespace Mivoza.Pdf.Standards
{
	/// <summary>
	/// This class is base for all PDF/A-related exceptions.
	/// </summary>
	public class PdfAException : PdfException
	{
		private PdfAError m_ErrorCode;

		/// <summary>
		/// Creates new instance of PdfAException class.
		/// </summary>
		/// <param name="errorCode">The PDF/A error code.</param>
		/// <param name="message">The exception message.</param>
		public PdfAException(PdfAError errorCode, string message)
			: base(message)
		{
			// The code is stored separately so callers can branch on the kind of PDF/A failure
			// without parsing the message.
			m_ErrorCode = errorCode;
		}

		/// <summary>
		/// Gets the PDF/A error code.
		/// </summary>
		public PdfAError ErrorCode
		{
			get
			{
				return m_ErrorCode;
			}
		}
	}
}
