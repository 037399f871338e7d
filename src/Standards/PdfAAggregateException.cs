using System.Collections.Generic;


namespace Mivoza.Pdf.Standards
{
	/// <summary>
	/// The exception that is throw in case when document contains or content requires PDF/A-incompatible
	/// or PDF/A-incorrect configuration and all errors are collected in InnerExceptions member.
	/// </summary>
	public class PdfAAggregateException : PdfAException
	{
		private PdfAExceptionCollection m_InnerExceptions;

		/// <summary>
		/// Creates new instance of PdfAAggregateException class.
		/// </summary>
		/// <param name="errorCode">The PDF/A error code.</param>
		/// <param name="message">The exception message.</param>
		/// <param name="innerExceptions">Inner exceptions collection.</param>
		internal PdfAAggregateException(PdfAError errorCode, string message, List<PdfAException> innerExceptions)
			: base(errorCode, message)
		{
			// The list is wrapped, not copied, so later changes to the caller's list show through
			// this collection.
			m_InnerExceptions = new PdfAExceptionCollection(innerExceptions);
		}

		/// <summary>
		/// Gets collection of inner exceptions.
		/// </summary>
		public PdfAExceptionCollection InnerExceptions
		{
			get
			{
				return m_InnerExceptions;
			}
		}
	}
}
