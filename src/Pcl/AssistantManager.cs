/*
 * Carries the state that a text scan shares through the parser's context. It holds the resource
 * dictionary used to resolve names, per-font caches of decoders and metrics, and the encoding
 * collection given to each new decoder. A form scan swaps Resources and restores it, while the
 * caches stay shared.
 */
using System.Collections.Generic;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Encodings;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    internal class AssistantManager
    {
        /// <summary>
        /// Initializes a new instance of the AssistantManager class.
        /// </summary>
        internal AssistantManager(PdfCosDictionary resources)
        {
            this.resources = resources;
            // Both caches are keyed by the font dictionary object itself and are filled by the
            // font-and-size operator, so one entry serves every later use of that font, including
            // inside forms.
            this.fontEncodings = new Dictionary<PdfCosDictionary, PdfTextDecoder>();
            this.fontMetrics = new Dictionary<PdfCosDictionary, PdfFontMetrics>();
        }

        internal PdfCosDictionary Resources
        {
            get
            {
                return resources;
            }
            set
            {
                resources = value;
            }
        }
        private PdfCosDictionary resources;

        internal Dictionary<PdfCosDictionary, PdfTextDecoder> FontEncodings
        {
            get
            {
                return fontEncodings;
            }
        }
        private Dictionary<PdfCosDictionary, PdfTextDecoder> fontEncodings;

        internal Dictionary<PdfCosDictionary, PdfFontMetrics> FontMetrics
        {
            get
            {
                return fontMetrics;
            }
        }
        private Dictionary<PdfCosDictionary, PdfFontMetrics> fontMetrics;

        internal PdfEncodingCollection Encodings
        {
            get
            {
                return encodings;
            }
            set
            {
                encodings = value;
            }
        }
        private PdfEncodingCollection encodings;
    }
}
