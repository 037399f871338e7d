/*
 * Base class for shadings. It wraps a shading dictionary container and keeps the colorSpace field
 * in step with the ColorSpace entry. CreateFromDictionary reads ShadingType and builds the
 * matching subclass, which keeps further entries in the same container through ShadingDictionary.
 */
using Mivoza.Pdf.Graphics.Colors;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics
{
    public class PdfShading
    {
        #region Constructors / Destructor...

        /// <summary>
        /// Initialize a new instance of PdfShading class.
        /// </summary>
        internal PdfShading()
        {
            shadingDictionary = new PdfCosDictionaryContainer();

            // Assigned through the setter, so a new shading also gets an RGB ColorSpace entry in
            // its dictionary.
            ColorSpace = new PdfRgbColorSpace();
        }

        /// <summary>
        /// Initialize a new instance of PdfShading class.
        /// </summary>
        internal PdfShading(PdfCosDictionaryContainer shadingDictionary)
        {
            // The given container is kept, not copied, so later property writes change the
            // dictionary it came from.
            this.shadingDictionary = shadingDictionary;

            PdfCosObject cSpace = shadingDictionary[PdfNames.ColorSpace];
            if (cSpace != null)
            {
                // Assigned to the field rather than the property, so the dictionary is not
                // rewritten. Without a ColorSpace entry the field stays null.
                colorSpace = PdfColorSpace.CreateFromCosColorSpace(cSpace);
            }
        }

        #endregion

        #region Internal Properties...

        internal PdfCosDictionaryContainer ShadingDictionary
        {
            get
            {
                return shadingDictionary;
            }
        }

        #endregion

        #region Public Properties...

        /// <summary>
        /// Gets or sets the color space in which colour value are interpreted.
        /// </summary>
        public PdfColorSpace ColorSpace
        {
            get
            {
                return colorSpace;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("ColorSpace", "Shading colorspace cannot be null.");
                }

                colorSpace = value;
                // The field and the ColorSpace entry are updated together, so ColorSpace always
                // matches what is written.
                shadingDictionary[PdfNames.ColorSpace] = colorSpace.ColorSpaceObject;
            }
        }

        /// <summary>
        /// Gets or sets the anti-alias flag.
        /// </summary>
        public bool AntiAlias
        {
            get
            {
                // Gives false when the AntiAlias entry is absent.
                return shadingDictionary.GetKeyValueAsBool(PdfNames.AntiAlias, false);
            }

            set
            {
                shadingDictionary[PdfNames.AntiAlias] = new PdfCosBoolean(value);
            }
        }

        #endregion

        #region Internal Methods...

        internal static PdfShading CreateFromDictionary(PdfCosDictionaryContainer shadingDictionary)
        {
            PdfShading result = null;

            // A missing ShadingType reads as 0 and falls to the default branch.
            int shadingType = (int)shadingDictionary.GetKeyValueAsNumber(PdfNames.ShadingType, 0);
            switch (shadingType)
            {
                case 1:
                    result = new PdfFunctionShading(shadingDictionary);
                    break;

                case 2:
                    result = new PdfAxialShading(shadingDictionary);
                    break;

                case 3:
                    result = new PdfRadialShading(shadingDictionary);
                    break;

                // Any other type, 0 included, becomes a plain PdfShading that exposes only
                // ColorSpace and AntiAlias.
                default:
                    result = new PdfShading(shadingDictionary);
                    break;
            }

            return result;
        }

        #endregion

        #region Private Fields...

        private PdfCosDictionaryContainer shadingDictionary;
        private PdfColorSpace colorSpace;

        #endregion
    }
}
