using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents Mivoza.Pdf page defaults.
	/// </summary>
	public class PdfFlowPageDefaults
	{
		#region Private Fields
		/// <summary>
		/// Page width.
		/// </summary>
		private double width;

		/// <summary>
		/// Page height.
		/// </summary>
		private double height;

		/// <summary>
		/// Pager rotation.
		/// </summary>
		private int rotation;

		/// <summary>
		/// Stores the page margins.
		/// </summary>
		private PdfFlowContentMargins margins;
		#endregion

		#region cTors
		/// <summary>
		/// Initializes a new instance of the PdfFlowPageDefaults class.
		/// </summary>
		public PdfFlowPageDefaults()
			: this(612, 792)
		{
		}

		/// <summary>
		/// Initializes a new instance of the PdfFlowPageDefaults class with a specified width and height.
		/// </summary>
		/// <param name="width">The page width.</param>
		/// <param name="height">The page height.</param>
		public PdfFlowPageDefaults(double width, double height)
		{
			this.width = width;
			this.height = height;
			rotation = 0;
			// All four margins default to 36.
			margins = new PdfFlowContentMargins(36);
		}

		/// <summary>
		/// Initializes a new instance of the Mivoza.Pdf.FlowDocument.PdfFlowPageDefaults that is a copy of source.
		/// </summary>
		/// <param name="source">PdfFlowPageDefaults instance to copy.</param>
		public PdfFlowPageDefaults(PdfFlowPageDefaults source)
		{
			width = source.width;
			height = source.height;
			rotation = source.rotation;
			// The margins are deep-copied so that changing the copy's margins leaves the source
			// unchanged.
			margins = new PdfFlowContentMargins(source.margins);
		}
		#endregion

		#region properties
		/// <summary>
		/// Gets or sets the page width.
		/// </summary>
		public double Width
		{
			get { return width; }
			set { width = value; }

		}

		/// <summary>
		/// Gets or sets the page height.
		/// </summary>
		public double Height
		{
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// Gets or sets the pager rotation.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">The page rotation must be divisible by 90. Acceptable values are 0, 90, 180, 270.</exception>
		public int Rotation
		{
			get { return rotation; }
			set
			{
				// Only the four right-angle rotations are accepted; any other value throws.
				if ((value == 0) || (value == 90) || (value == 180) || (value == 270))
				{
					rotation = value;
				}
				else
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(571));
				}
			}
		}

		/// <summary>
		/// Gets or sets the page margins.
		/// </summary>
		public PdfFlowContentMargins Margins
		{
			get { return margins; }
		}

		#endregion
	}
}
