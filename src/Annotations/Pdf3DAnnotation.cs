using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents PDF 3D annotation.
    /// </summary>
    public class Pdf3DAnnotation : PdfAnnotation
    {
        #region Private Fields

        private Pdf3DStream stream;
        private Pdf3DActivation activation;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Creates a new instance of Pdf3DAnnotation.
        /// </summary>
        public Pdf3DAnnotation()
        {
            // New annotations are marked with the 3D subtype so readers treat the dictionary as a
            // 3D annotation.
            AddPackage[PdfNames.Subtype] = PdfNames._3D;
            annotationType = PdfAnnotationType._3D;
        }

        #endregion Public Constructors

        #region Internal Constructors

        /// <summary>
        /// Wraps an existing annotation dictionary. The stream and activation wrappers are built
        /// only when their entries hold dictionaries; otherwise the fields stay null.
        /// </summary>
        internal Pdf3DAnnotation(PdfCosDictionary dictionary)
            : base(dictionary)
        {
            // A missing entry, or one that is not a dictionary, leaves the stream null rather than
            // failing.
            PdfCosDictionary data = AddPackage[PdfNames._3DD] as PdfCosDictionary;
            if (data != null)
            {
                stream = new Pdf3DStream(data);
            }

            PdfCosDictionary _3DA = AddPackage[PdfNames._3DA] as PdfCosDictionary;
            if (_3DA != null)
            {
                activation = new Pdf3DActivation(_3DA);
            }

            annotationType = PdfAnnotationType._3D;
        }

        #endregion Internal Constructors

        #region Public Properties

        /// <summary>
        /// Gets or sets 3D stream.
        /// </summary>
        public Pdf3DStream Stream
        {
            get
            {
                return stream;
            }
            set
            {
                // The wrapper and its dictionary entry are set together so the property and the
                // document data never disagree.
                stream = value;
                if (stream != null)
                {
                    AddPackage[PdfNames._3DD] = stream.CosDictionary;
                }
                else
                {
                    // Assigning null removes the stream entry from the annotation dictionary, not
                    // only the wrapper.
                    AddPackage[PdfNames._3DD] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets activation dictionary defining the preferred view of the 3D artwork
        /// that shall be used when the annotation is activated. If activation dictionary isn't defined default values will be used.
        /// </summary>
        public Pdf3DActivation Activation
        {
            get
            {
                return activation;
            }
            set
            {
                activation = value;
                if (activation != null)
                {
                    AddPackage[PdfNames._3DA] = activation.CosDictionary;
                }
                else
                {
                    // Clearing the activation removes the entry, so readers fall back to their
                    // default activation behaviour.
                    AddPackage[PdfNames._3DA] = null;
                }
            }
        }

        #endregion Public Properties
    }
}
