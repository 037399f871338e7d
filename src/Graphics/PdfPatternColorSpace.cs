using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using System.Runtime.CompilerServices;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents pattern color space that may be used for creating color in pattern fills and strokes.
    /// </summary>
    public class PdfPatternColorSpace : PdfColorSpace
    {
        #region Fields

        /// <summary>
        /// Holds the pattern given to the constructor; it is exposed read-only through Pattern and
        /// never replaced.
        /// </summary>
        private PdfPattern variableMap;

        #endregion

        #region Construction

        /// <summary>
        /// Creates instance of the PdfPatternColorSpace.
        /// </summary>
        /// <param name="pattern">Specifies pattern used for creating color in pattern fills and strokes.</param>
        public PdfPatternColorSpace(PdfPattern pattern)
            : base(new PdfCosArray())
        {
            // The pattern may be null; the constructor does not check it.
            this.variableMap = pattern;
            this.type = PdfColorSpaceType.Pattern;
            // Operator names for setting the stroke and fill colour space in the content stream.
            this.strokeOperator = "CS";
            this.fillOperator = "cs";

            // Fills the colour space array in order: the Pattern name first, then DeviceRGB as the
            // underlying space. Reordering these entries changes the array that gets written.
            ColorSpaceArray.Add(PdfNames.Pattern);
            ColorSpaceArray.Add(PdfNames.DeviceRGB);
        }
        #endregion

        #region Properties

        internal PdfCosArray ColorSpaceArray
        {
            get
            {
                // Returns null if the array passed to the base constructor has been replaced by
                // something other than a PdfCosArray.
                return base.ColorSpaceObject as PdfCosArray;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The component values are ignored; every colour made here only refers back to this colour
        /// space.
        /// </summary>
        internal override PdfColor CreateColor(double[] optionsSet)
        {
            PdfPatternColor color = new PdfPatternColor(this);
            return color;
        }

        #endregion Methods

        /// <summary>
        /// Pattern for the color space.
        /// </summary>
        public PdfPattern Pattern
        {
            get
            {
                return this.variableMap;
            }
        }

    }
}
