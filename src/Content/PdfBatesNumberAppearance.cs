using System;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a Bates number appearance options.
    /// </summary>
    public class PdfBatesNumberAppearance
    {
        private PdfFont font;
        private PdfBrush brush;
        private PdfPoint location;
        private PdfStringHorizontalAlign horizontalAlign;
        private PdfStringVerticalAlign verticalAlign;

        #region .ctor...

        /// <summary>
        /// Creates new instance of PdfBatesNumberAppearance class.
        /// </summary>
        public PdfBatesNumberAppearance()
        {
            // Defaults are 8 point Helvetica, a brush built from a default RGB color, and the
            // origin point; both alignments keep their enum defaults.
            this.font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 8);
            this.brush = new PdfBrush((PdfColor)new PdfRgbColor());
            this.location = new PdfPoint(0, 0);
        }

        #endregion

        #region Font...

        /// <summary>
        /// Gets or sets the appearance font.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// value is null (Nothing in Visual Basic).
        /// </exception>
        public PdfFont Font
        {
            get
            {
                return this.font;
            }
            // Font may never be null, since WriteBatesNumber passes it straight into the text
            // appearance for each page.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(32529));
                }

                this.font = value;
            }
        }

        #endregion

        #region Brush...

        /// <summary>
        /// Gets or sets the appearance brush.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// value is null (Nothing in Visual Basic).
        /// </exception>
        public PdfBrush Brush
        {
            get
            {
                return this.brush;
            }
            // Brush may never be null, since it is the only paint used to draw the number.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(32538));
                }

                this.brush = value;
            }
        }

        #endregion

        #region Location...

        /// <summary>
        /// Gets or sets the appearance location.
        /// </summary>
        public PdfPoint Location
        {
            get
            {
                return this.location;
            }
            // Location may never be null; its X and Y are copied into the layout for every page.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(3422));
                }

                this.location = value;
            }
        }

        #endregion

        #region HorizontalAlign...

        /// <summary>
        /// Gets or sets the horizontal alignment of the Bates number.
        /// </summary>
        public PdfStringHorizontalAlign HorizontalAlign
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

        #endregion

        #region VerticalAlign...

        /// <summary>
        /// Gets or sets the vertical alignment of the Bates number.
        /// </summary>
        public PdfStringVerticalAlign VerticalAlign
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

        #endregion
    }
}
