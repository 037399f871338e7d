using System;
using System.Runtime.CompilerServices;

using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents color defined by pattern color space. 
    /// </summary>
    public class PdfPatternColor : PdfColor
    {
        #region Construction

        /// <summary>
        /// Creates new instance of the PdfPatternColor class.
        /// </summary>
        /// <param name="colorSpace">Specifies pattern color space.</param>
        public PdfPatternColor(PdfPatternColorSpace colorSpace)
            : base(colorSpace)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current PdfPatternColor.
        /// </summary>
        /// <param name="obj">An obj to compare with the current PdfPatternColor.</param>
        /// <returns>true when specified System.Object is equal to the current PdfPatternColor; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a PdfPatternColor, including null, compares unequal.
            PdfPatternColor color = obj as PdfPatternColor;
            if (color == null)
            {
                return false;
            }

            // This compares colour space references, not their contents, so two separately built
            // spaces using the same pattern are unequal.
            if (color.ColorSpace != ColorSpace)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serves as a hash function for a PdfPatternColor object.
        /// </summary>
        /// <returns>The hash code for the current PdfPatternColor object.</returns>
        public override int GetHashCode()
        {
            // The hash comes from the base class while equality depends only on the colour space,
            // so equal colours hash alike only if the base hash is derived from the colour space
            // alone.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns 0 and ignores both arguments; a pattern colour carries no component values here.
        /// </summary>
        internal override int CopyComponents(double[] optionsSet, int managerInstance)
        {
            return 0;
        }

        /// <summary>
        /// Creates a new PdfColor that is a copy of the current PdfColor.
        /// </summary>
        /// <returns>A new PdfPatternColor that is a copy of this instance.</returns>
        public override PdfColor Copy()
        {
            // The copy shares the same colour space instance, so Equals reports it equal to the
            // source.
            PdfPatternColor pdfColor = new PdfPatternColor(ColorSpace as PdfPatternColorSpace);
            return pdfColor;
        }

        #endregion
    }

}
