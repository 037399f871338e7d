/*
 * Wraps the embedded-file dictionary of a file specification and exposes its F entry as a
 * PdfCosEmbeddedFile. The setter keeps the wrapper field and the dictionary entry in step.
 */
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;
namespace Mivoza.Pdf.Pcl
{
    internal class PdfCosEmbeddedFileDictionary
    {
        private PdfCosDictionary dictionary;

        private PdfCosEmbeddedFile embeddedFile;

        internal PdfCosEmbeddedFileDictionary()
        {
            this.dictionary = new PdfCosDictionary();
        }

        internal PdfCosEmbeddedFileDictionary(PdfCosDictionary dictionary)
        {
            this.dictionary = dictionary;
            // An F entry that is not a stream leaves embeddedFile null, so EmbeddedFile reads as
            // null for such a dictionary.
            PdfCosStream pdfCosStream = dictionary[PdfNames.F] as PdfCosStream;
            if (pdfCosStream != null)
            {
                embeddedFile = new PdfCosEmbeddedFile(pdfCosStream);
            }
        }

        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return dictionary;
            }
        }

        internal PdfCosEmbeddedFile EmbeddedFile
        {
            get
            {
                return embeddedFile;
            }
            set
            {
                embeddedFile = value;
                if (embeddedFile != null)
                {
                    // The stream object itself is stored, so later edits made through the wrapper
                    // show up in this dictionary.
                    dictionary[PdfNames.F] = embeddedFile.CosStream;
                }
                else
                {
                    dictionary[PdfNames.F] = null;
                }
            }
        }
    }
}
