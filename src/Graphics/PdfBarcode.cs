/*
 * Shared state and drawing helpers for barcode symbols, with defaults of a white background, black
 * bars and text, a 0.864 module width, a 50-unit height and 3-unit quiet zones. Subclasses supply
 * sizing, validation and rendering by overriding the empty virtual methods. GetBarsArray turns a
 * bit pattern into run widths, and RenderBars draws them by filling each bar rectangle through
 * optionsSet, whose TargetGraphics is exposed as Graphics.
 */
using System;
using Mivoza.Pdf.Pcl;
namespace Mivoza.Pdf.Graphics
{
	public abstract class PdfBarcode
	{
		public PdfBarcode()
		{
			backgroundColor = new PdfRgbColor(255, 255, 255);
			barColor = new PdfRgbColor(0, 0, 0);
			textColor = new PdfRgbColor(0, 0, 0);
			optionsSet = new Mivoza.Pdf.Pcl.DeploymentSite();
			xDimension = 0.864;
			yDimension = 50;
			quietZones = new PdfBarcodeQuietZones();
			quietZones.Left = quietZones.Right = quietZones.Top = quietZones.Bottom = 3;
		}

		internal Mivoza.Pdf.Pcl.DeploymentSite optionsSet;

		internal PdfGraphics Graphics
		{
			get
			{
				return optionsSet.TargetGraphics;
			}
			set
			{
				optionsSet.TargetGraphics = value;
			}
		}

		protected double left;
		internal double managerInstance;

		internal double LeftQuietZone
		{
			get
			{
				return quietZones.Left;
			}
		}

		internal double RightQuietZone
		{
			get
			{
				return quietZones.Right;
			}
		}

		/// <summary>
		/// This is the top quiet zone; CloseConfig below gives the bottom one.
		/// </summary>
		internal double DetachFunction
		{
			get
			{
				return quietZones.Top;
			}
		}

		internal double CloseConfig
		{
			get
			{
				return quietZones.Bottom;
			}
		}

		internal double Left
		{
			get
			{
				return left;
			}
			set
			{
				left = value;
			}
		}

		internal double Top
		{
			get
			{
				return managerInstance;
			}
			set
			{
				managerInstance = value;
			}
		}

		public double Width
		{
			get
			{
				return GetActualWidth();
			}
		}

		public double Height
		{
			get
			{
				return GetActualHeight();
			}
		}

		protected PdfColor backgroundColor;

		protected PdfColor barColor;

		protected PdfColor textColor;

		public PdfColor BackgroundColor
		{
			get
			{
				return backgroundColor;
			}
			set
			{
				backgroundColor = value;
			}
		}

		public PdfColor BarColor
		{
			get
			{
				return barColor;
			}
			set
			{
				barColor = value;
			}
		}

		public PdfColor TextColor
		{
			get
			{
				return textColor;
			}
			set
			{
				textColor = value;
			}
		}

		protected string data;

		public string Data
		{
			get
			{
				return data;
			}
			set
			{
				// A rejected value throws before assignment, so data keeps its previous value.
				if (!ValidateData(value))
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(146606), XmlFileSite.SaveToolbox(227301));
				}

				data = value;
			}
		}

		private PdfBarcodeQuietZones quietZones;

		public PdfBarcodeQuietZones QuietZones
		{
			get
			{
				return quietZones;
			}
		}

		protected double xDimension;

		public double XDimension
		{
			get
			{
				return xDimension;
			}
			set
			{
				// Zero and negative widths are rejected, and YDimension applies the same rule.
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(227426), XmlFileSite.SaveToolbox(227447));
				}

				xDimension = value;
			}
		}

		protected double yDimension;

		public virtual double YDimension
		{
			get
			{
				return yDimension;
			}
			set
			{
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(227544), XmlFileSite.SaveToolbox(227565));
				}

				yDimension = value;
			}
		}

		protected virtual void Initialize()
		{
		}

		protected virtual double GetActualWidth()
		{
			return 0;
		}

		protected virtual double GetActualHeight()
		{
			return 0;
		}

		protected internal virtual bool ValidateData(string rawData)
		{
			return true;
		}

		protected internal virtual void Render()
		{
		}

		internal virtual double DrawSymbol(char character, double left, double top, double width, double height)
		{
			return 0;
		}

		/// <summary>
		/// Treats each entry as a width in barWidth units and alternates bar and space, starting
		/// with evenIsBar. It fills only the bars and returns the total width covered. Example:
		/// {2,1,3} with barWidth 0.5 and evenIsBar true fills width 1 at left, skips 0.5, fills 1.5
		/// and returns 3.
		/// </summary>
		protected internal double RenderBars(byte[] bars, double left, double top, double barWidth, double barHeight, bool evenIsBar)
		{
			double xPos = left;
			bool isBar = evenIsBar;

			for (int i = 0; i < bars.Length; i++)
			{
				if (isBar)
				{
					optionsSet.FillRectangle(left, top, bars[i] * barWidth, barHeight, barColor);
				}

				// The left parameter is advanced in place, while xPos keeps the start for the
				// returned span.
				left = left + bars[i] * barWidth;
				isBar = !isBar;
			}

			return left - xPos;
		}

		/// <summary>
		/// Reads bitCount bits from the lowest upward and turns each run of equal bits into a
		/// width. It fills the array from its end, with an optional stop bar last, and barCount
		/// must match the number of runs. Example: bitCode 6, bitCount 4, barCount 3 and no stop
		/// bar give {1,2,1}.
		/// </summary>
		protected internal byte[] GetBarsArray(int bitCode, byte bitCount, int barCount, byte stopBarWidth)
		{
			byte[] bars = new byte[stopBarWidth > 0 ? barCount + 1 : barCount];
			int index = bars.Length - 1;

			if (stopBarWidth > 0)
			{
				bars[index] = stopBarWidth;
				index--;
			}

			byte currentWidth = 0;
			int state = bitCode & 0x01;

			for (int i = 0; i < bitCount; i++)
			{
				int bit = (bitCode >> i) & 0x01;

				if (bit == state)
				{
					currentWidth++;
				}
				else
				{
					bars[index] = currentWidth;
					index--;
					currentWidth = 1;
				}

				state = bit;
			}

			// The last run is only stored here, after the loop.
			bars[index] = currentWidth;
			return bars;
		}
	}
}
