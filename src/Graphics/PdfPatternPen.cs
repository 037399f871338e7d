/*
 * A pen that accepts only pattern colors. Because the base constructor assigns Color, this class's
 * override runs and rejects any non-pattern color at construction. A separate non-pattern paint
 * color is carried along and copied with the pen.
 */
using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.Graphics
{
    public class PdfPatternPen : PdfPen
    {
        /// <summary>
        /// PdfPen's constructor assigns Color through the virtual property, which dispatches to the
        /// override below, so a non-pattern color already fails here.
        /// </summary>
        public PdfPatternPen(PdfPatternColor color, double width)
            : base(color, width)
        {
        }

        /// <summary>
        /// The base copy constructor copies color, width, join, cap and dash settings. Its check
        /// against copying a pattern pen into a plain pen passes, because this instance is a
        /// PdfPatternPen.
        /// </summary>
        public PdfPatternPen(PdfPatternPen pen)
            :base(pen)
        {
            if (pen.uncoloredPatternPaintColor != null)
            {
                // Copy gives the new pen its own paint color instead of sharing the source's; a
                // null paint color stays null.
                uncoloredPatternPaintColor = pen.uncoloredPatternPaintColor.Copy();
            }
        }

        #region Properties

        private PdfColor uncoloredPatternPaintColor;

        public override PdfColor Color
        {
            get
            {
                return color;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(PdfResources.GetString("Exception_ArgumentNull"), "color");
                }

                PdfPatternColor pcolor = value as PdfPatternColor;
                if (pcolor == null)
                {
                    throw new System.ArgumentException(PdfResources.GetString("Exception_ColorMustBeUncoloredPattern"));
                }

                color = value;
            }
        }

        public PdfColor UncoloredPatternPaintColor
        {
            get
            {
                return uncoloredPatternPaintColor;
            }

            set
            {
                // A null value passes this check, so the paint color can be cleared.
                if (value is PdfPatternColor)
                {
                    throw new System.ArgumentException(PdfResources.GetString("Exception_InvalidOperationPaintPatternOnyIsAllowedForUncoloredHighLevelPatternObject"));
                }

                uncoloredPatternPaintColor = value;
            }
        }

        #endregion
    }
}
