/*
 * Wraps the dictionary of a content stream owner and manages its Resources entry. Each Add method
 * registers an object under one category subdictionary (XObject, ColorSpace, Font, ExtGState,
 * Pattern, Shading), creating Resources and the subdictionary on demand. It reuses the key of an
 * entry already holding the object or else picks the first free prefix-plus-counter key, and
 * returns that key. The Get methods look a key up through FindResource, which searches this
 * dictionary's Resources and then those of its Parent chain. PrepareContent and CompleteContent
 * are virtual hooks that do nothing at this level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PdfContentStreamContainer
    {
        #region Protected Fields

        /// <summary>
        /// The dictionary whose Resources entry the Add methods fill and from which the Get methods
        /// start their lookup.
        /// </summary>
        protected PdfCosDictionaryContainer
        contentStreamContainer;
        #endregion

        #region Constructors/Destructors
        [EditorBrowsable(EditorBrowsableState.Never)]
        public PdfContentStreamContainer(PdfCosDictionaryContainer contentStreamContainer)
        {
            this.contentStreamContainer = contentStreamContainer;
        }
        #endregion

        #region Public Properties

        [EditorBrowsable(EditorBrowsableState.Never)]
        public PdfCosDictionaryContainer ContentStreamContainer
        {
            get { return contentStreamContainer; }
            // Replacing it redirects every later Add and Get call; keys returned earlier refer to
            // the old dictionary's resources.
            set { contentStreamContainer = value; }
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Writes what takes the content back from the visual coordinate system (origin at the
        /// top left, y growing downward) to the PDF one; the page and the form override it.
        /// </summary>
        internal virtual void PrepareContent()
        {

        }

        /// <summary>
        /// Writes what sets the visual coordinate system again after PrepareContent.
        /// </summary>
        internal virtual void CompleteContent()
        {

        }
        #endregion

        #region Resource Handling
        /// <summary>
        /// Registers an XObject and returns its key. If an entry's value already compares equal
        /// (==) to the given dictionary, that key is returned and nothing is added. Otherwise keys
        /// /Fm0, /Fm1 and so on are tried in order and the first free one is used; with /Fm0 and
        /// /Fm1 taken, the value is stored under /Fm2.
        /// </summary>
        internal string AddXObjectResource(PdfCosDictionary value)
        {
            PdfCosDictionary resources = contentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
            if (resources == null)
            {
                resources = new PdfCosDictionary();
                contentStreamContainer[PdfNames.Resources] = resources;
            }

            PdfCosDictionary properties = resources[PdfNames.XObject] as PdfCosDictionary;
            if (properties == null)
            {
                properties = new PdfCosDictionary();
                resources[PdfNames.XObject] = properties;
            }

            string identifier = "";

            foreach (KeyValuePair<PdfCosName, PdfCosObject> grid in properties.DisposeMemory)
            {
                if (grid.Value == value)
                {
                    identifier = grid.Key.Value;
                    break;
                }
            }

            if (identifier.Length == 0)
            {
                int identifierindex = 0;
                identifier = String.Format(CultureInfo.InvariantCulture, "/Fm{0}", identifierindex);
                // Gaps are filled first: with only /Fm1 present, /Fm0 is free and chosen.
                while (properties[identifier] != null)
                {
                    identifierindex++;
                    identifier = String.Format(CultureInfo.InvariantCulture, "/Fm{0}", identifierindex);
                }
                properties[identifier] = value;
            }

            return identifier;
        }

        /// <summary>
        /// Same scheme with the /Cs prefix, except that RGB, CMYK and gray spaces are never added:
        /// the name held by their CosObject is returned as is, and Resources is left untouched for
        /// them.
        /// </summary>
        internal string AddColorSpaceResource(PdfColorSpace value)
        {
            if (value.Type == PdfColorSpaceType.Rgb ||
                value.Type == PdfColorSpaceType.Cmyk ||
                value.Type == PdfColorSpaceType.Gray)
            {
                return (value.CosObject as PdfCosName).Value;
            }

            PdfCosDictionary resources = contentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
            if (resources == null)
            {
                resources = new PdfCosDictionary();
                contentStreamContainer[PdfNames.Resources] = resources;
            }

            PdfCosDictionary properties = resources[PdfNames.ColorSpace] as PdfCosDictionary;
            if (properties == null)
            {
                properties = new PdfCosDictionary();
                resources[PdfNames.ColorSpace] = properties;
            }

            string identifier = "";

            foreach (KeyValuePair<PdfCosName, PdfCosObject> colorspace in properties.DisposeMemory)
            {
                // Matches on the CosObject, so two PdfColorSpace instances sharing one CosObject
                // get the same key.
                if (colorspace.Value == value.CosObject)
                {
                    identifier = colorspace.Key.Value;
                    break;
                }
            }

            if (identifier.Length == 0)
            {
                int identifierindex = 0;
                identifier = String.Format(CultureInfo.InvariantCulture, "/Cs{0}", identifierindex);
                while (properties[identifier] != null)
                {
                    identifierindex++;
                    identifier = String.Format(CultureInfo.InvariantCulture, "/Cs{0}", identifierindex);
                }
                properties[identifier] = value.CosObject;
            }

            return identifier;
        }

        /// <summary>
        /// Same scheme with the /F prefix; the stored and matched value is FontDictionary, so reuse
        /// depends on that dictionary rather than on the PdfFont instance.
        /// </summary>
        internal string AddFontResource(PdfFont value)
        {
            PdfCosDictionary resources = contentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

            if (resources == null)
            {
                resources = new PdfCosDictionary();
                contentStreamContainer[PdfNames.Resources] = resources;
            }

            PdfCosDictionary properties = resources[PdfNames.Font] as PdfCosDictionary;

            if (properties == null)
            {
                properties = new PdfCosDictionary();
                resources[PdfNames.Font] = properties;
            }

            string identifier = "";

            foreach (KeyValuePair<PdfCosName, PdfCosObject> font in properties.DisposeMemory)
            {
                if (font.Value == value.FontDictionary)
                {
                    identifier = font.Key.Value;
                    break;
                }
            }

            if (identifier.Length == 0)
            {
                int identifierindex = 0;
                identifier = String.Format(CultureInfo.InvariantCulture, "/F{0}", identifierindex);
                while (properties[identifier] != null)
                {
                    identifierindex++;
                    identifier = String.Format(CultureInfo.InvariantCulture, "/F{0}", identifierindex);
                }
                properties[identifier] = value.FontDictionary;
            }

            return identifier;
        }

        /// <summary>
        /// Same scheme with the /Gs prefix under ExtGState, storing and matching the state's
        /// CosDictionary.
        /// </summary>
        internal string AddGraphicsStateResource(PdfExtendedGraphicState value)
        {
            PdfCosDictionary resources = contentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
            if (resources == null)
            {
                resources = new PdfCosDictionary();
                contentStreamContainer[PdfNames.Resources] = resources;
            }

            PdfCosDictionary properties = resources[PdfNames.ExtGState] as PdfCosDictionary;
            if (properties == null)
            {
                properties = new PdfCosDictionary();
                resources[PdfNames.ExtGState] = properties;
            }

            string identifier = "";

            foreach (KeyValuePair<PdfCosName, PdfCosObject> gstate in properties.DisposeMemory)
            {
                if (gstate.Value == value.CosDictionary)
                {
                    identifier = gstate.Key.Value;
                    break;
                }
            }

            if (identifier.Length == 0)
            {
                int identifierindex = 0;
                identifier = String.Format(CultureInfo.InvariantCulture, "/Gs{0}", identifierindex);
                while (properties[identifier] != null)
                {
                    identifierindex++;
                    identifier = String.Format(CultureInfo.InvariantCulture, "/Gs{0}", identifierindex);
                }
                properties[identifier] = value.CosDictionary;
            }

            return identifier;
        }

        /// <summary>
        /// Same scheme with the /Pa prefix under Pattern, storing and matching PatternDictionary.
        /// </summary>
        internal string AddPatternResource(PdfPattern value)
        {
            PdfCosDictionary resources = contentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

            if (resources == null)
            {
                resources = new PdfCosDictionary();
                contentStreamContainer[PdfNames.Resources] = resources;
            }

            PdfCosDictionary properties = resources[PdfNames.Pattern] as PdfCosDictionary;

            if (properties == null)
            {
                properties = new PdfCosDictionary();
                resources[PdfNames.Pattern] = properties;
            }

            string identifier = "";

            foreach (KeyValuePair<PdfCosName, PdfCosObject> pattern in properties.DisposeMemory)
            {
                if (pattern.Value == value.PatternDictionary)
                {
                    identifier = pattern.Key.Value;
                    break;
                }
            }

            if (identifier.Length == 0)
            {
                int identifierindex = 0;
                identifier = String.Format(CultureInfo.InvariantCulture, "/Pa{0}", identifierindex);
                while (properties[identifier] != null)
                {
                    identifierindex++;
                    identifier = String.Format(CultureInfo.InvariantCulture, "/Pa{0}", identifierindex);
                }
                properties[identifier] = value.PatternDictionary;
            }

            return identifier;
        }

        /// <summary>
        /// Same scheme with the /Sh prefix under Shading, storing and matching ShadingDictionary.
        /// </summary>
        internal string AddShadingResource(PdfShading value)
        {
            PdfCosDictionary resources = contentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
            if (resources == null)
            {
                resources = new PdfCosDictionary();
                contentStreamContainer[PdfNames.Resources] = resources;
            }

            PdfCosDictionary properties = resources[PdfNames.Shading] as PdfCosDictionary;
            if (properties == null)
            {
                properties = new PdfCosDictionary();
                resources[PdfNames.Shading] = properties;
            }

            string identifier = "";

            foreach (KeyValuePair<PdfCosName, PdfCosObject> shading in properties.DisposeMemory)
            {
                if (shading.Value == value.ShadingDictionary)
                {
                    identifier = shading.Key.Value;
                    break;
                }
            }

            if (identifier.Length == 0)
            {
                int identifierindex = 0;
                identifier = String.Format(CultureInfo.InvariantCulture, "/Sh{0}", identifierindex);
                while (properties[identifier] != null)
                {
                    identifierindex++;
                    identifier = String.Format(CultureInfo.InvariantCulture, "/Sh{0}", identifierindex);
                }
                properties[identifier] = value.ShadingDictionary;
            }

            return identifier;
        }

        /// <summary>
        /// Looks up the resource in the container's own Resources first, then in each ancestor's
        /// along the Parent chain. Returns null when none has it.
        /// </summary>
        internal static PdfCosObject FindResource(PdfCosDictionary container, PdfCosName type, PdfCosName id)
        {
            PdfCosObject resource = null;
            PdfCosDictionary resources = container[PdfNames.Resources] as PdfCosDictionary;
            // Holds every dictionary already searched; a Parent chain that loops back to one of
            // them ends the search with null instead of cycling.
            List<PdfCosDictionary> visited = new List<PdfCosDictionary>();
            visited.Add(container);

            while (resource == null)
            {
                if (resources != null)
                {
                    // A Resources without the requested category, or with one that is not a
                    // dictionary, is passed over like a missing Resources, and the walk moves up.
                    PdfCosDictionary properties = resources[type] as PdfCosDictionary;
                    if (properties != null)
                    {
                        resource = properties[id];
                    }
                }

                if (resource == null)
                {
                    // Example: a page whose Resources lacks Font, under a node whose
                    // Resources/Font holds the id, returns the node's entry on the second pass.
                    container = container[PdfNames.Parent] as PdfCosDictionary;
                    if (container == null || visited.Contains(container))
                    {
                        break;
                    }
                    visited.Add(container);
                    resources = container[PdfNames.Resources] as PdfCosDictionary;
                }
            }

            return resource;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public PdfCosDictionary GetGraphicsStateResource(PdfCosName gsID)
        {
            // The as-cast yields null both when nothing is found and when the found object is not
            // a dictionary.
            return FindResource(this.contentStreamContainer, PdfNames.ExtGState, gsID) as PdfCosDictionary;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public PdfCosStream GetXObjectResource(PdfCosName xObjectID)
        {
            // Only a stream is returned; any other found object becomes null.
            return FindResource(this.contentStreamContainer, PdfNames.XObject, xObjectID) as PdfCosStream;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public PdfCosDictionary GetFontResource(PdfCosName fontID)
        {
            return FindResource(this.contentStreamContainer, PdfNames.Font, fontID) as PdfCosDictionary;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public PdfCosObject GetColorSpaceResource(PdfCosName colorSpaceID)
        {
            // Returned uncast, whatever COS type the found entry has.
            return FindResource(this.contentStreamContainer, PdfNames.ColorSpace, colorSpaceID);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public PdfCosDictionary GetPatternResource(PdfCosName patternID)
        {
            // Null for a missing id and for a found object that is not a dictionary.
            return FindResource(this.contentStreamContainer, PdfNames.Pattern, patternID) as PdfCosDictionary;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public PdfCosDictionary GetShadingResource(PdfCosName shadingID)
        {
            // Null for a missing id and for a found object that is not a dictionary.
            return FindResource(this.contentStreamContainer, PdfNames.Shading, shadingID) as PdfCosDictionary;
        }
        #endregion
    }
}
