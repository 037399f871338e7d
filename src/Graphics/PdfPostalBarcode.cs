/*
 * Base for postal barcodes in which every symbol is a row of one-module bars that differ in height
 * and vertical position, not in width. Render measures text and reserves room for it above or
 * below, fills the background, then walks GetBarcodeSymbols, drawing each symbol with DrawSymbol
 * and advancing by its width plus the intercharacter gap. The text is drawn last, across the whole
 * width. Unlike the EAN classes, the size comes from the set Height rather than from a
 * calculation.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents abstract class for all postal barcodes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	public abstract class PdfPostalBarcode : Pdf1DBarcode
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the PdfPostalBarcode class.
		/// </summary>
		public PdfPostalBarcode()
		{
		}

		/// <summary>
		/// Initializes a new instance of the PdfPostalBarcode class with the specified data.
		/// </summary>
		/// <param name="data">Barcode data.</param>
		public PdfPostalBarcode(string data)
			: base(data)
		{
		}

		#endregion

		#region Methods

		#region Initialize

		protected override void Initialize()
		{
			// Initialize here sets only the checksum flag and fills no colorID patterns.
			enableCheckSum = true;
		}

		#endregion

		#region Render

		/// <summary>
		/// Renders barcode to PDF.
		/// </summary>
		protected internal override void Render()
		{
			string symbols = GetBarcodeSymbols();
			double barcodeWidth = GetBarcodeWidth();
			// Nothing at all is drawn, not even the background, when the width is zero.
			if (barcodeWidth == 0)
			{
				return;
			}

			double textWidth = 0;
			double textHeight = 0;
			double height = Height;
			// Bars get the height left after the DetachFunction and CloseConfig spacing. With
			// text, the font size and one more unit of gap are also removed.
			double barHeight = height - (DetachFunction + CloseConfig)*xDimension;
			double width = Width;
			double top = managerInstance + DetachFunction*xDimension;

			string text = GetBarcodeText();
			if (barcodeTextPosition != PdfBarcodeTextPosition.None)
			{
				textWidth = font.GetTextWidth(text);
				textHeight = font.Size;
				barHeight = barHeight - textHeight - 1;
				// Text on top moves the bars down by the text height plus the same one-unit gap.
				if (barcodeTextPosition == PdfBarcodeTextPosition.Top || barcodeTextPosition == PdfBarcodeTextPosition.TopEmbedded)
				{
					top = managerInstance + DetachFunction*xDimension + textHeight + 1;
				}
			}

			if (backgroundColor != null)
			{
				optionsSet.FillRectangle(left, managerInstance, width, height, backgroundColor);
			}

			double x = LeftQuietZone * xDimension;
			for (int i = 0; i < symbols.Length; i++)
			{
				double symbolWidth = DrawSymbol(symbols[i], x, top, barHeight, xDimension);
				x = x + symbolWidth + intercharacterGapSize*xDimension;
			}

			if (barcodeTextPosition != PdfBarcodeTextPosition.None)
			{
				var textAlign = barcodeTextPosition == PdfBarcodeTextPosition.Top || barcodeTextPosition == PdfBarcodeTextPosition.TopEmbedded ? PdfStringVerticalAlign.Top : PdfStringVerticalAlign.Bottom;

				// The text box covers the full width and the content height, and is aligned to its
				// top or bottom edge.
				optionsSet.DrawBarcodeText(text, font, left, managerInstance + DetachFunction*xDimension, Width, height - (DetachFunction + CloseConfig)*xDimension, textWidth, textAlign, textColor, backgroundColor);
			}
		}

		#endregion

		internal override double DrawSymbol(char symbol, double x, double y, double height, double moduleWidth)
		{
			// Each pattern entry selects a bar's height and position, not a width. 1 is the lower
			// half, 2 is full height, 3 is the top 62.5%, 0 is the middle quarter and 6 is the
			// bottom 62.5%. Any other value draws nothing but still takes its slot.
			var pattern = (SolutionStack)(object)colorID[symbol];
			double startX = x;
			x = left + x;
			if (pattern != null)
			{
				for (int i = 0; i < pattern.ModuleWidths.Length; i++)
				{
					if (pattern.ModuleWidths[i] == 1)
					{
						optionsSet.FillRectangle(x + barWidthReduction / 2, y + height / 2, moduleWidth - barWidthReduction, height / 2, barColor);
					}

					if (pattern.ModuleWidths[i] == 2)
					{
						optionsSet.FillRectangle(x + barWidthReduction / 2, y, moduleWidth - barWidthReduction, height, barColor);
					}

					if (pattern.ModuleWidths[i] == 3)
					{
						optionsSet.FillRectangle(x + barWidthReduction / 2, y, moduleWidth - barWidthReduction, 0.625 * height, barColor);
					}

					if (pattern.ModuleWidths[i] == 0)
					{
						optionsSet.FillRectangle(x + barWidthReduction / 2, y + 0.375 * height, moduleWidth - barWidthReduction, 0.25 * height, barColor);
					}

					if (pattern.ModuleWidths[i] == 6)
					{
						optionsSet.FillRectangle(x + barWidthReduction / 2, y + 0.375 * height, moduleWidth - barWidthReduction, 0.625 * height, barColor);
					}

					// Each entry takes one module of bar, plus one module of space after it except
					// the last, so n entries span 2n − 1 modules; for example, 4 entries return 7
					// × moduleWidth.
					x = x + moduleWidth;
					if (i != pattern.ModuleWidths.Length - 1)
					{
						x = x + moduleWidth;
					}
				}
			}

			return x - left - startX;
		}

		#endregion
	}
}
