using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a visual appearance of the PDF Form XObject.
    /// </summary>
    public class PdfFormXObjectVisualObject : PdfVisualObject
    {
        string _FormXObjectID;
        double _Width;
        double _Height;

        PdfVisualObjectCollection _VisualObjects;

        PdfPoint[] _FormXObjectCorners;

        PdfGroupXObject _TransparencyGroup;

        /// <summary>
        /// Created only inside the library; the ID, size, nested objects, corners and group are
        /// filled through internal setters afterwards, so each may be null or zero until the
        /// builder sets it.
        /// </summary>
        internal PdfFormXObjectVisualObject()
        {
            // The base constructor leaves the type tag unset, so every subclass must assign its
            // own value here.
            type = PdfVisualObjectType.FormXObject;
        }

#region Public properties

        /// <summary>
        /// Gets the Form XObject identifier.
        /// </summary>
        public string FormXObjectID
        {
            get
            {
                return _FormXObjectID;
            }
            internal set
            {
                _FormXObjectID = value;
            }
        }

        /// <summary>
        /// Gets the width of a this form XObject.
        /// </summary>
        public double Width
        {
            get
            {
                return _Width;
            }
            internal set
            {
                _Width = value;
            }
        }

        /// <summary>
        /// Gets the height of a this form XObject.
        /// </summary>
        public double Height
        {
            get
            {
                return _Height;
            }
            internal set
            {
                _Height = value;
            }
        }

        /// <summary>
        /// Gets visual objects wrapped with this form XObject.
        /// </summary>
        public PdfVisualObjectCollection VisualObjects
        {
            get
            {
                return _VisualObjects;
            }
            internal set
            {
                _VisualObjects = value;
            }
        }

        /// <summary>
        /// Gets the four corners of this form XObject bounding box.
        /// </summary>
        public PdfPoint[] FormXObjectCorners
        {
            get
            {
                return _FormXObjectCorners;
            }
            // The array is stored and returned as given, so a caller that changes its elements
            // changes this object's corners.
            internal set
            {
                _FormXObjectCorners = value;
            }
        }

        /// <summary>
        /// Gets the group XObject that defines the transparency model for this form XObject.
        /// </summary>
        public PdfGroupXObject TransparencyGroup
        {
            get
            {
                return _TransparencyGroup;
            }
            internal set
            {
                _TransparencyGroup = value;
            }
        }

#endregion
    }
}
