/*
 * Represents a shading drawn in content, holding an identifier string and the PdfShading object,
 * both assigned only from inside the assembly with no check that they match.
 */
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents shading visual object.
    /// </summary>
    public class PdfShadingVisualObject : PdfVisualObject
    {
        string shadingId;

        PdfShading shading;
        
        internal PdfShadingVisualObject()
        {
            // Marks the inherited type as Shading; the identifier and shading stay null until set.
            this.type = PdfVisualObjectType.Shading;
        }

        /// <summary>
        /// Gets shading ID.
        /// </summary>
        public string ShadingID
        {
            get
            {
                return shadingId;
            }
            internal set
            {
                shadingId = value;
            }
        }
        /// <summary>
        /// Gets shading object.
        /// </summary>
        public PdfShading Shading
        {
            get
            {
                return shading;
            }
            internal set
            {
                shading = value;
            }
        }
    }
}
