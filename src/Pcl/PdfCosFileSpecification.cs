/*
 * Wraps a file specification dictionary and gives typed access to its file name, its description
 * and its EF sub-dictionary. When an existing dictionary is read, its EF entry is wrapped if it is
 * a dictionary. The EmbeddedFiles setter writes the wrapper's dictionary back, so the field and
 * the entry stay paired.
 */
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;
namespace Mivoza.Pdf.Pcl
{
    internal class PdfCosFileSpecification
    {
        private PdfCosDictionary dictionary;

        private PdfCosEmbeddedFileDictionary embeddedFiles;

        internal PdfCosFileSpecification()
            : this((PdfCosDictionary)new PdfCosDictionaryContainer())
        {
            // Only new specifications get a Type entry; the dictionary constructor runs first and
            // finds no EF entry in the empty container.
            this.dictionary[Mivoza.Pdf.Core.PdfNames.Type] = Mivoza.Pdf.Core.PdfNames.Filespec;
        }

        internal PdfCosFileSpecification(PdfCosDictionary dictionary)
        {
            this.dictionary = dictionary;
            PdfCosDictionary pdfCosDictionary = dictionary[Mivoza.Pdf.Core.PdfNames.EF] as PdfCosDictionary;
            if (pdfCosDictionary != null)
            {
                embeddedFiles = new PdfCosEmbeddedFileDictionary(pdfCosDictionary);
            }
        }

        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return dictionary;
            }
        }

        internal string FileName
        {
            get
            {
                // The first name entry is tried, and the second only when the first is absent;
                // with neither present the result is an empty string.
                string text = dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(333), null);
                if (text == null)
                {
                    text = dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(173), "");
                }
                return text;
            }
            set
            {
                // An empty name is rejected as well, with the same ArgumentNullException that null
                // gets.
                if (string.IsNullOrEmpty(value))
                {
                    throw new System.ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211959));
                }
                // The same text goes into both F and UF, so either entry yields the same name.
                dictionary[Mivoza.Pdf.Core.PdfNames.F] = new PdfCosString(value);
                dictionary[Mivoza.Pdf.Core.PdfNames.UF] = new PdfCosString(value);
            }
        }

        internal string Description
        {
            get
            {
                return dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(178280), "");
            }
            set
            {
                // A null value writes null to Desc; any other value, including empty, is stored as
                // a string.
                if (value != null)
                {
                    dictionary[Mivoza.Pdf.Core.PdfNames.Desc] = new PdfCosString(value);
                }
                else
                {
                    dictionary[Mivoza.Pdf.Core.PdfNames.Desc] = null;
                }
            }
        }

        internal PdfCosEmbeddedFileDictionary EmbeddedFiles
        {
            get
            {
                return embeddedFiles;
            }
            set
            {
                embeddedFiles = value;
                if (embeddedFiles != null)
                {
                    dictionary[Mivoza.Pdf.Core.PdfNames.EF] = embeddedFiles.CosDictionary;
                }
                else
                {
                    dictionary[Mivoza.Pdf.Core.PdfNames.EF] = null;
                }
            }
        }
    }
}
