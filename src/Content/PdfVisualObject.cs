using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a visual appearance of the PDF object.
    /// </summary>
    public abstract class PdfVisualObject
    {
        /// <summary>
        /// Represents visual object type.
        /// </summary>
        protected PdfVisualObjectType type;

        /// <summary>
        /// CTM and GraphicsState stay at their defaults until library code assigns them through the
        /// internal setters.
        /// </summary>
        PdfMatrix _CTM;
        PdfVisualObjectGraphicsState _GraphicsState;

        /// <summary>
        /// Creates a new instance of PdfVisualObject.
        /// </summary>
        public PdfVisualObject() 
        { }

#region Public properties

        /// <summary>
        /// Gets the visual object type.
        /// </summary>
        public PdfVisualObjectType Type
        {
            // Returns whatever a subclass constructor assigned, or the enum's default value if
            // none did.
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Gets the current transformation matrix (CTM).
        /// </summary>
        public PdfMatrix CTM
        {
            get
            {
                return _CTM;
            }
            internal set
            {
                _CTM = value;
            }
        }

        /// <summary>
        /// Gets the graphics state in which this visual object is enclosed.
        /// </summary>
        public PdfVisualObjectGraphicsState GraphicsState
        {
            get
            {
                return _GraphicsState;
            }
            internal set
            {
                _GraphicsState = value;
            }
        }

#endregion
    }
}
