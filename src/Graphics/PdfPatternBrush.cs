/*
 * A brush that accepts only pattern colors: the Color override rejects null and any color that is
 * not a PdfPatternColor. UncoloredPatternPaintColor is a separate color slot that may hold
 * anything except a pattern color.
 */
using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.Graphics
{
    public class PdfPatternBrush : PdfBrush
    {
        #region Constructors / Destructor

        public PdfPatternBrush(PdfPatternColor color)
            : base(color)
        { 
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null until it is assigned.
        /// </summary>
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

                // Stores the color in the protected color field inherited from the base class.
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
                // A null value passes this check, because the is-test is false for null, so
                // assigning null clears the paint color.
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
