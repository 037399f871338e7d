/*
 * Exposes the Subtype entry of a lighting scheme dictionary as a Pdf3DLightingStyle value. The
 * getter maps known names to enum members. The setter builds the name from the enum member's own
 * name. The two directions round-trip only while each member's name matches the string the getter
 * tests.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents PDF3DView Lighting scheme
    /// </summary>
    public class Pdf3DLightingScheme
    {
        #region Private Fields

        private PdfCosDictionary dictionary;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Creates a new instance of Pdf3DLightingScheme.
        /// </summary>
        public Pdf3DLightingScheme()
        {
            // A new scheme gets an explicit Artwork subtype through the Style setter, so its
            // dictionary starts with a Subtype entry.
            dictionary = new PdfCosDictionary();
            Style = Pdf3DLightingStyle.Artwork;
        }

        #endregion Public Constructors

        #region Internal Constructors

        /// <summary>
        /// Takes the dictionary as it is; a missing Subtype reads as Artwork.
        /// </summary>
        internal Pdf3DLightingScheme(PdfCosDictionary dictionary)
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
        /// Gets or sets lighting style.
        /// </summary>
        public Pdf3DLightingStyle Style
        {
            get
            {
                Pdf3DLightingStyle value = Pdf3DLightingStyle.Artwork;
                // A missing Subtype defaults to "/Artwork", and any name not listed below also
                // leaves value at Artwork, so unknown styles read as Artwork instead of failing.
                string style = dictionary.GetStringOrDefault("/Subtype", "/Artwork");
                if (style == "/Artwork")
                {
                    value = Pdf3DLightingStyle.Artwork;
                }
                else if (style == "/None")
                {
                    value = Pdf3DLightingStyle.None;
                }
                else if (style == "/White")
                {
                    value = Pdf3DLightingStyle.White;
                }
                else if (style == "/Day")
                {
                    value = Pdf3DLightingStyle.Day;
                }
                else if (style == "/Night")
                {
                    value = Pdf3DLightingStyle.Night;
                }
                else if (style == "/Hard")
                {
                    value = Pdf3DLightingStyle.Hard;
                }
                else if (style == "/Primary")
                {
                    value = Pdf3DLightingStyle.Primary;
                }
                else if (style == "/Blue")
                {
                    value = Pdf3DLightingStyle.Blue;
                }
                else if (style == "/Red")
                {
                    value = Pdf3DLightingStyle.Red;
                }
                else if (style == "/Cube")
                {
                    value = Pdf3DLightingStyle.Cube;
                }
                else if (style == "/CAD")
                {
                    value = Pdf3DLightingStyle.CAD;
                }
                else if (style == "/Headlamp")
                {
                    value = Pdf3DLightingStyle.Headlamp;
                }

                return value;
            }
            set
            {
                // The name comes from the enum member name, e.g. Pdf3DLightingStyle.Headlamp is
                // written as /Headlamp, which the getter maps back to Headlamp.
                dictionary[PdfNames.Subtype] = new PdfCosName("/" + value.ToString());
            }
        }

        #endregion Public Properties
    }
}
