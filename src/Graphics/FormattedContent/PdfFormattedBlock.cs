/*
 * Sets the defaults for every content block used in layout: no height, no width, no stretching and
 * no merging. ActualHeight falls back to MinimalHeight and Width falls back to NominalWidth, so a
 * subclass that only measures itself still answers both.
 */
namespace Mivoza.Pdf.Graphics.FormattedContent
{
    /// <summary>
    /// Class represents basic functionality of formatted content block.
    /// </summary>
    public abstract class PdfFormattedBlock
    {
        /// <summary>
        /// Instantiate new instance of PdfFormattedBlock class
        /// </summary>
        public PdfFormattedBlock() { }

        internal virtual double MinimalHeight
        {
            get
            {
                return 0;
            }
        }

        internal virtual double ActualHeight
        {
            get
            {
                return MinimalHeight;
            }
        }

        internal virtual double NominalWidth
        {
            get
            {
                return 0;
            }
        }

        internal virtual double Width
        {
            get
            {
                return NominalWidth;
            }
            // Setting Width here has no effect; a block that needs to keep an assigned width must
            // override this property.
            set
            {
            }
        }

        internal virtual bool CanWrap
        {
            get
            {
                return false;
            }
        }

        internal virtual bool TryMerge(PdfFormattedBlock block)
        {
            return false;
        }

        internal virtual void Merge(PdfFormattedBlock block)
        {
        }
    }
}
