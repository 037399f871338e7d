/*
 * Records every content operator of a page while passing on only form XObject draws.
 * TransformContent sets up a fresh output block and operator list and calls Setup. It then parses
 * each content stream through a parser that calls back into TransformOperator, and ends with
 * HandleEndParsing and CleanUp. The recorded operators can be read afterwards through Operators.
 */
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Transforms;

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// 
	/// </summary>
	internal class MemoryContext : PdfPageTransform
	{
		/// <summary>
		/// Filled by TransformOperator during TransformContent; each run appends to the same
		/// collection rather than starting a new one.
		/// </summary>
		private PdfContentStreamOperatorCollection contentOperators;

		internal MemoryContext()
		{
			this.contentOperators = new PdfContentStreamOperatorCollection();
		}

		/// <summary>
		/// 
		/// </summary>
		internal PdfContentStreamOperatorCollection Operators => this.contentOperators;

		/// <summary>
		/// 
		/// </summary>
		internal override void TransformContent()
		{
			// A new output block and operator list are set before parsing, so operators passed on
			// by TransformOperator go to this run only.
			this.transformedStreams.Push(new PdfBlockStream());
			this.outputOperators = new List<PdfContentStreamOperator>();
			this.Setup();
			PdfCosArray contents = this.ContentStreams();
			if (contents != null)
			{
				PdfContentStreamOperatorHandler contentParser = new PdfContentStreamOperatorHandler(this);
				contentParser.Context = this.context;
				// Array entries that are not streams are skipped, and HandleEndParsing runs once
				// after all streams, not after each one.
				for (int i = 0; i < contents.Length; i++)
				{
					PdfCosStream stream = contents[i] as PdfCosStream;
					if (stream != null)
					{
						// Reading rewinds the stream the page graphics may draw into, so its
						// position is put back for later drawing.
						long position = stream.InternalStream.Position;
						contentParser.ParseContent(stream.DecodedStream, false, false);
						stream.InternalStream.Position = position;
					}
				}
				contentParser.HandleEndParsing();
			}
			this.CleanUp();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="input"></param>
		/// <param name="output"></param>
		protected override void TransformOperator(PdfContentStreamOperator input, List<PdfContentStreamOperator> output)
		{
			// Every operator is recorded, including ones that are not passed on.
			this.contentOperators.Add(input);
			PdfDisplayFormXObjectOperator displayFormOperator = input as PdfDisplayFormXObjectOperator;
			if (displayFormOperator != null)
			{
				// Only form XObject draws reach the output, so the rewritten content keeps just
				// those.
				output.Add(displayFormOperator);
			}
		}
	}
}
