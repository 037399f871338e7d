/*
 * Makes a page dictionary that can be changed without touching the caller's. Normalize first
 * copies the page's top-level entries into a new dictionary of the same kind. It then rebuilds
 * Annots and Contents as new arrays inside that copy, so the order matters: copy first, then
 * rebuild the arrays. The redactor calls PrepareContent on its own so a page gets its own Contents
 * array before streams are merged.
 */
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Encodings;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Represents page normalizer.
    /// </summary>
    internal class PdfPageNormalizer
    {
        public PdfPageNormalizer()
        {
        }
        
        /// <summary>
        /// Normalizes page.
        /// </summary>
        internal static PdfCosDictionary Normalize(PdfCosDictionary pageDictionary)
        {
            pageDictionary = PreparePageObject(pageDictionary);

            PrepareAnnotations(pageDictionary);
            PrepareContent(pageDictionary);

            return pageDictionary;
        }

        // ================================ PRIVATE STATIC ==============================

        /// <summary>
        /// Prepares page object.
        /// </summary>
        internal static PdfCosDictionary PreparePageObject(PdfCosDictionary pageDictionary)
        {
            PdfCosDictionary copy = pageDictionary is PdfCosDictionaryContainer ?
                new PdfCosDictionaryContainer() : new PdfCosDictionary();

            foreach (KeyValuePair<PdfCosName, PdfCosObject> entry in pageDictionary.DisposeMemory)
            {
                // Only top-level entries are copied here; the Annots and Contents arrays are
                // replaced afterwards.
                copy[entry.Key] = entry.Value;
            }

            return copy;
        }

        /// <summary>
        /// Prepares annotations.
        /// </summary>
        internal static void PrepareAnnotations(PdfCosDictionary pageDictionary)
        {
            PdfCosArray annotations = pageDictionary[PdfNames.Annots] as PdfCosArray;

            if (annotations != null)
            {
                PdfCosArray preparedAnnotations = new PdfCosArray();
                
                for (int index = 0; index < annotations.Length; index++)
                {
                    PdfCosDictionary annotation = annotations[index] as PdfCosDictionary;

                    if (annotation != null)
                    {
                        // Each annotation dictionary gets the same one-level copy as the page.
                        annotation = PreparePageObject(annotation) as PdfCosDictionary;
                        preparedAnnotations.Add(annotation);
                    }
                    else
                    {
                        // Entries that are neither dictionaries nor DockingPaneProvider are
                        // dropped, so the new array can be shorter: three entries, one of them a
                        // number, give two.
                        DockingPaneProvider reference = annotations[index] as DockingPaneProvider;

                        if (reference != null)
                        {
                            preparedAnnotations.Add(reference);
                        }
                    }
                }

                // This is set even when every entry was dropped, which leaves an empty Annots
                // array.
                pageDictionary[PdfNames.Annots] = preparedAnnotations;
            }
        }

        /// <summary>
        /// Prepares content.
        /// </summary>
        internal static void PrepareContent(PdfCosDictionary pageDictionary)
        {
            // A single stream under Contents is not an array and is left as it is.
            PdfCosArray contents = pageDictionary[PdfNames.Contents] as PdfCosArray;

            if (contents != null)
            {
                PdfCosArray preparedContents = new PdfCosArray();
                
                for (int index = 0; index < contents.Length; index++)
                {
                    // Entries keep their order; only the array is new, so later inserts and
                    // removals go into this array.
                    preparedContents.Add(contents[index]);
                }

                pageDictionary[PdfNames.Contents] = preparedContents;
            }
        }
    }
}
