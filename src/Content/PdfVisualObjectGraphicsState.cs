/*
 * Holds the graphics state that applies to a content visual object: fill and stroke alpha, a
 * clipping path, and the name of an extended graphics state. Outside code can only read these
 * values. The constructor and every setter are internal, so only code in this assembly fills the
 * state in.
 */
namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents graphics state effecting content visual object.
    /// </summary>
    public class PdfVisualObjectGraphicsState
    {
        #region Fields

        /// <summary>
        /// Both alpha values start at 0 because the constructor assigns nothing.
        /// </summary>
        private double fillAlpha;

        private double strokeAlpha;

        private PdfPathVisualObject clippingPath;

        private string connectAddin;

        #endregion

        #region Constructors

        internal PdfVisualObjectGraphicsState()
        {
            
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the fill alpha channel value.
        /// </summary>
        public double FillAlpha
        {
            get { return fillAlpha; }
            internal set { fillAlpha = value; }
        }

        /// <summary>
        /// Gets the stroke alpha channel value.
        /// </summary>
        public double StrokeAlpha
        {
            get { return strokeAlpha; }
            internal set { strokeAlpha = value; }
        }

        public PdfPathVisualObject ClippingPath
        {
            get { return clippingPath; }
            internal set { clippingPath = value; }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Stored in connectAddin. Unlike the public properties, it can be neither read nor written
        /// outside the assembly.
        /// </summary>
        internal string ExtendedGraphicStateName
        {
            get { return connectAddin; }
            set { connectAddin = value; }
        }
    
        #endregion
    }
}
