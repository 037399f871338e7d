using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents Pdf 3D View Node.
    /// </summary>
    public class Pdf3DNode
    {
        #region Private Fields

        /// <summary>
        /// This dictionary is shared with the document. Property setters write to it directly.
        /// </summary>
        private PdfCosDictionary dictionary;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Creates a new instance of Pdf3DNode.
        /// </summary>
        public Pdf3DNode()
        {
            dictionary = new PdfCosDictionaryContainer();
            // The value is clamped by the setter, so 100 is stored as 1, which is fully opaque.
            Opacity = 100d;
        }

        #endregion Public Constructors

        #region Internal Constructors

        /// <summary>
        /// This wraps an existing node dictionary. No defaults are applied, so absent entries use
        /// each getter's fallback.
        /// </summary>
        internal Pdf3DNode(PdfCosDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        #endregion Internal Constructors

        #region Internal Properties

        internal PdfCosDictionary CosDictionary
        {
            get { return dictionary; }
            set { dictionary = value; }
        }

        #endregion Internal Properties

        #region Public Properties

        /// <summary>
        /// Gets or sets node name.
        /// </summary>
        public string Name
        {
            get
            {
                // Returns null when the node has no name entry.
                return dictionary.GetStringOrDefault("/N", null);
            }
            set
            {
                // A node name is mandatory here. Empty or null input throws and leaves the current
                // name unchanged.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value", "The node name cannot be null or empty.");
                }

                dictionary[PdfNames.N] = new PdfCosString(value);
            }
        }

        /// <summary>
        /// Gets or sets a value between 0 and 1 that represents the opacity of the node.
        /// </summary>
        public double Opacity
        {
            get
            {
                // Reads as fully opaque (1) when no entry exists.
                return dictionary.GetNumberOrDefault("/O", 1d);
            }
            set
            {
                // Values are clamped to 0..1, so -3 becomes 0 and 2.5 becomes 1.
                if (value < 0) value = 0;
                if (value > 1) value = 1;
                dictionary[PdfNames.O] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the node shall be drawn at runtime or hidden at runtime.
        /// </summary>
        public bool Visible
        {
            get
            {
                // A missing entry reads as visible.
                return dictionary.GetBooleanOrDefault(PdfNames.V, true);
            }
            set
            {
                dictionary[PdfNames.V] = new PdfCosBoolean(value);
            }
        }

        /// <summary>
        /// Gets or sets the node transformation matrix as an array of 12 numbers.
        /// </summary>
        public double[] Matrix
        {
            get
            {
                double[] value = null;

                PdfCosArray matrix = dictionary[PdfNames.M] as PdfCosArray;
                if (matrix != null)
                {
                    // The stored length is returned as found. The 12-value rule is checked only
                    // when setting.
                    value = matrix.ListCommand();
                }

                return value;
            }
            set
            {
                if (value != null)
                {
                    // Twelve numbers are required. Any other length throws before the dictionary
                    // is changed.
                    if (value.Length != 12)
                    {
                        throw new ArgumentOutOfRangeException("Matrix", "The node matrix must contain 12 values.");
                    }

                    PdfCosArray matrix = new PdfCosArray(value);
                    dictionary[PdfNames.M] = matrix;
                }
                else
                {
                    // Null removes the matrix entry.
                    dictionary[PdfNames.M] = null;
                }
            }
        }

        #endregion Public Properties
    }
}
