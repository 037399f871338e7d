/*
 * Scans content streams and sets flags for the RGB, CMYK and gray colour spaces or operators it
 * finds. The base parser calls HandleOperator for each operator. Device colour operators set a
 * flag directly, and colour space operators compare their name operand against looked-up strings.
 * An XObject whose subtype matches is parsed by a child instance, and the child's flags are ORed
 * back into this one. Every flag is only ever set to true, never cleared, so results build up
 * across all parsed streams.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Graphics.Operators;
using System.Collections.Generic;

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// Scans content streams and records which RGB, CMYK and gray colour spaces are used.
	/// </summary>
	internal class PaneSerializer : PdfContentParser
	{
		private bool m_RgbFound;
		private bool m_CmykFound;
		private bool m_GrayFound;
		/// <summary>
		/// Stack of the XObject streams being parsed on the current nesting chain. The same list
		/// instance is handed to each child parser, so a child sees all of its ancestors.
		/// </summary>
		private List<PdfCosStream> m_OpenForms = new List<PdfCosStream>();

		/// <summary>
		/// Initializes a new instance of the <see cref="PaneSerializer"/> class.
		/// </summary>
		internal PaneSerializer()
		{
		}

		#region Internal properties

		internal bool HasRgb
		{
			get
			{
				return m_RgbFound;
			}
		}

		internal bool HasCmyk
		{
			get
			{
				return m_CmykFound;
			}
		}

		internal bool HasGray
		{
			get
			{
				return m_GrayFound;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Matches by reference identity, not content, and scans only as deep as the current
		/// nesting.
		/// </summary>
		private bool IsOpenForm(PdfCosStream xObject)
		{
			foreach (PdfCosStream form in m_OpenForms)
			{
				if (object.ReferenceEquals(form, xObject))
				{
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Processes the operator.
		/// </summary>
		/// <param name="op">The operator.</param>
		/// <param name="doubleOperands">The double operands.</param>
		/// <param name="objectOperands">The object operands.</param>
		public override void HandleOperator(PdfContentStreamOperatorType op, double[] doubleOperands, List<PdfCosObject> objectOperands)
		{
			if (op == PdfContentStreamOperatorType.DisplayXObject)
			{
				PdfCosName xObjName = objectOperands[0] as PdfCosName;

				// The name is looked up in the resources of the current context dictionary. A null
				// result skips the operator.
				PdfCosStream xObject = FindXObjectInResources(context as PdfCosDictionary, xObjName);
				if (xObject != null)
				{
					string xObjectSubtype = xObject.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(471), string.Empty);
					if (xObjectSubtype == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(1229) && !IsOpenForm(xObject))
					{
						// XObject is form
						PaneSerializer contentStreamParser = new PaneSerializer();
						contentStreamParser.m_OpenForms = m_OpenForms;
						// The form's Parent entry points to the calling context while the child
						// parses, and it is reset to null after the nested parse returns.
						xObject[PdfNames.Parent] = (context as PdfCosDictionary);
						contentStreamParser.Context = xObject;

						// The stream is pushed before parsing, so a form that paints itself,
						// directly or through another form, is found by IsOpenForm and not entered
						// again.
						m_OpenForms.Add(xObject);
						try
						{
							contentStreamParser.ParseContent(xObject.DecodedStream, false, true);
						}
						finally
						{
							// Popping in finally keeps the shared stack balanced for the caller
							// even if the nested parse throws.
							m_OpenForms.RemoveAt(m_OpenForms.Count - 1);
						}

						xObject[PdfNames.Parent] = null;

						// A colour found only inside a nested form still counts for this stream.
						m_RgbFound = m_RgbFound || contentStreamParser.HasRgb;
						m_CmykFound = m_CmykFound || contentStreamParser.HasCmyk;
						m_GrayFound = m_GrayFound || contentStreamParser.HasGray;
					}
				}
			}
			else if (op == PdfContentStreamOperatorType.BeginImage)
			{
				optionsSet.ParseDictionary(workBuffer, 0L, 0);

				int cur = optionsSet.Stream.ReadByte();
				// A CR followed by LF is consumed as one separator, so the scan below starts at
				// the LF.
				if (cur == '\r' && optionsSet.Stream.Peek() == '\n')
				{
					cur = optionsSet.Stream.ReadByte();
				}

				// skip the inline image data up to the EI operator
				int previous = 0;
				// If no valid EI is found, the loop reads to the end of the stream (-1).
				while (cur != -1)
				{
					if (cur == 'E')
					{
						cur = optionsSet.Stream.ReadByte();
						// EI counts as the end only when followed by the test in IsWhitespace and
						// preceded by a byte that passes it or by '>' or '~', so an "EI" inside
						// binary image data is skipped.
						if (cur == 'I' && DirectoryDictionary.IsWhitespace(optionsSet.Stream.Peek()))
						{
							// For example, "\nEI " returns because previous is '\n', while "xEI "
							// keeps scanning because previous is 'x'.
							if (DirectoryDictionary.IsWhitespace(previous) || previous == '>' || previous == '~')
							{
								return;
							}
						}
					}

					// After an 'E', previous becomes the byte that followed it, not the 'E'
					// itself.
					previous = cur;
					cur = optionsSet.Stream.ReadByte();
				}
			}
			else if (op == PdfContentStreamOperatorType.SetStrokeColorSpace)
			{
				PdfCosName colorSpaceName = objectOperands[0] as PdfCosName;

				// Only exact matches with the three looked-up names set a flag. Any other colour
				// space name changes nothing.
				m_RgbFound = m_RgbFound || colorSpaceName.Value == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(1434);
				m_CmykFound = m_CmykFound || colorSpaceName.Value == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(32624);
				m_GrayFound = m_GrayFound || colorSpaceName.Value == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(32647);
			}
			else if (op == PdfContentStreamOperatorType.SetFillColorSpace)
			{
				PdfCosName colorSpaceName = objectOperands[0] as PdfCosName;

				m_RgbFound = m_RgbFound || colorSpaceName.Value == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(1434);
				m_CmykFound = m_CmykFound || colorSpaceName.Value == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(32624);
				m_GrayFound = m_GrayFound || colorSpaceName.Value == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(32647);
			}
			else if (op == PdfContentStreamOperatorType.SetRgbStroke || op == PdfContentStreamOperatorType.SetRgbFill)
			{
				// Set regardless of the operand values.
				m_RgbFound = true;
			}
			else if (op == PdfContentStreamOperatorType.SetCmykStroke || op == PdfContentStreamOperatorType.SetCmykFill)
			{
				m_CmykFound = true;
			}
			else if (op == PdfContentStreamOperatorType.SetGrayStroke || op == PdfContentStreamOperatorType.SetGrayFill)
			{
				m_GrayFound = true;
			}
		}

		#endregion
	}
}
