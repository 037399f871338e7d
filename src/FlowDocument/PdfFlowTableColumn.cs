using Mivoza.Pdf;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.FlowDocument
{
    /// <summary>
	/// Represents the column of PDF table flow content.
	/// </summary>
	public class PdfFlowTableColumn
    {
        double widthValue;

        bool widthIsRelativeToTable;

        PdfGraphicAlign horizontalAlign;

        PdfGraphicAlign verticalAlign;

        /// <summary>
        /// Null means the column supplies no background; the default constructors pass null.
        /// </summary>
        PdfBrush background;

        /// <summary>
		/// Initializes a new instance of the <see cref="PdfFlowTableColumn"/> class.
		/// </summary>
        public PdfFlowTableColumn()
			: this(0)
		{
		}

        /// <summary>
		/// Initializes a new instance of the <see cref="PdfFlowTableColumn"/> class.
		/// </summary>
        /// <param name="source">The <see cref="PdfFlowTableColumn"/> instance that should be used as source.</param>
        public PdfFlowTableColumn(PdfFlowTableColumn source)
        {
            // The copy shares the source's background brush object rather than cloning it, so
            // changing that brush later affects both columns.
            this.widthValue = source.widthValue;
            this.widthIsRelativeToTable = source.widthIsRelativeToTable;
            this.horizontalAlign = source.horizontalAlign;
            this.verticalAlign = source.verticalAlign;
            this.background = source.background;
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="PdfFlowTableColumn"/> class.
		/// </summary>
        /// <param name="width">The width.</param>
        public PdfFlowTableColumn(double width)
            : this(width, false)
        {
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="PdfFlowTableColumn"/> class.
		/// </summary>
        /// <param name="width">The width.</param>
        /// <param name="widthIsRelativeToTable">if set to <c>true</c> <paramref name="width"/> is value relative to table width.</param>
        public PdfFlowTableColumn(double width, bool widthIsRelativeToTable)
            : this(width, PdfGraphicAlign.Near, PdfGraphicAlign.Near, null)
        {
            // Set after the chained constructor because that constructor always resets the flag to
            // false.
            this.widthIsRelativeToTable = widthIsRelativeToTable;
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="PdfFlowTableColumn"/> class.
		/// </summary>
        /// <param name="width">The width.</param>
        /// <param name="horizontalAlign">The horizontal align.</param>
        /// <param name="verticalAlign">The vertical align.</param>
        /// <param name="background">The background brush.</param>
        public PdfFlowTableColumn(double width, PdfGraphicAlign horizontalAlign, PdfGraphicAlign verticalAlign, PdfBrush background)
        {
            // The width is stored as given with no range check, so zero or negative values pass
            // through to layout unchanged.
            this.widthValue = width;
            // This overload always creates an absolute width; the relative flag is set only by the
            // overload that takes it or by the property.
            this.widthIsRelativeToTable = false;
            this.horizontalAlign = horizontalAlign;
            this.verticalAlign = verticalAlign;
            this.background = background;
        }

        /// <summary>
		/// Gets the column width.
		/// </summary>
		/// <value>The <see cref="double"/> column width.</value>
		public double Width
		{
			get
            {
                return this.widthValue;
            }
			set
            {
                // No validation happens here; when WidthIsRelativeToTable is true the same number
                // is read as a share of the table width rather than a fixed size.
                this.widthValue = value;
            }
		}

        /// <summary>
		/// Indicates whether the <see cref="Width"/> value is relative to table width.
		/// </summary>
		/// <value><c>true</c> if the width is relative to table width; otherwise <c>false</c>.</value>
		public bool WidthIsRelativeToTable
		{
			get
            {
                return this.widthIsRelativeToTable;
            }
			set
            {
                this.widthIsRelativeToTable = value;
            }
		}

		/// <summary>
		/// Gets the cell content horizontal aligment.
		/// </summary>
		/// <value>The <see cref="PdfGraphicAlign"/> cell content horizontal aligment.</value>
		public PdfGraphicAlign HorizontalAlign
		{
			get
            {
                return this.horizontalAlign;
            }
			set
            {
                this.horizontalAlign = value;
            }
		}

		/// <summary>
		/// Gets the cell content vertical aligment.
		/// </summary>
		/// <value>The <see cref="PdfGraphicAlign"/> cell content vertical aligment.</value>
		public PdfGraphicAlign VerticalAlign
		{
			get
            {
                return this.verticalAlign;
            }
			set
            {
                this.verticalAlign = value;
            }
		}

        /// <summary>
		/// Gets the cell content background brush.
		/// </summary>
		/// <value>The <see cref="PdfBrush"/> cell content background brush.</value>
		public PdfBrush Background
		{
			get
            {
                return this.background;
            }
			set
            {
                this.background = value;
            }
		}
    }
}
