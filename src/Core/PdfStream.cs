using System;
using System.ComponentModel;
using System.IO;

namespace Mivoza.Pdf.Core
{
	/// <summary>Contains base methods for streams supported by PDF specification.</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class PdfStream : Stream
	{
		/// <summary>Gets the byte at the current position in the buffer without advancing the position.</summary>
		/// <returns>The unsigned byte cast to an Int32, or -1 if at the end of the buffer.</returns>
		public virtual int Peek()
		{
			// The base class has no data to peek at, so it reports end of stream.
			return - 1;
		}

		/// <summary>Writes stream to other stream.</summary>
		/// <param name="stream">The other stream.</param>
		public virtual void WriteTo(Stream stream)
		{
			
		}

		/// <summary>Clones this stream.</summary>
		/// <returns>Cloned stream.</returns>
		public virtual PdfStream Clone()
		{
			// Subclasses that support copying override this; the base class always throws.
			throw new NotSupportedException();
		}
	}
}
