/*
 * Exposes the document information dictionary as typed properties. String getters return their
 * entry or an empty string. Each setter goes through SetString, which stores a PDF string, or
 * writes null when the value is null. Dates are held as PDF date strings, and DateTime.MinValue
 * stands for a missing entry both when reading and when writing.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
namespace Mivoza.Pdf
{
    /// <summary>
    /// The PdfDocumentInformation class represents document properties. 
    /// </summary>
    public class PdfDocumentInformation
    {
        /// <summary>
        /// Held as the container type so CosDictionaryContainer can return it unchanged;
        /// CosDictionary returns the same object typed as a plain dictionary.
        /// </summary>
        private PdfCosDictionaryContainer dictionary;

        /// <summary>
        /// Initializes a new instance of the PdfDocumentInformation class.
        /// </summary>
        public PdfDocumentInformation()
            : this(new PdfCosDictionaryContainer())
        {
            // Creator and Producer get the same default text; the two dates come from separate
            // calls to DateTime.Now, so they can differ slightly.
            Creator = Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211814);
            Producer = Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211814);
            CreationDate = DateTime.Now;
            ModifyDate = DateTime.Now;
        }

        internal PdfDocumentInformation(PdfCosDictionaryContainer dictionary)
        {
            // The internal constructor sets no defaults, so an existing dictionary is wrapped
            // unchanged.
            this.dictionary = dictionary;
        }

        internal PdfCosDictionaryContainer CosDictionaryContainer
        {
            get
            {
                return dictionary;
            }
        }

        /// <summary>
        /// Gets the document information dictionary.
        /// </summary>
        public PdfCosDictionary CosDictionary
        {
            get
            {
                return dictionary;
            }
        }

        /// <summary>
        /// Gets or sets the Title.
        /// </summary>
        public string Title
        {
            get
            {
                // A missing Title reads as empty, and so does one set to null, since SetString
                // writes null for it.
                return dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(183690), "");
            }
            set
            {
                SetString(Mivoza.Pdf.Core.PdfNames.Title, value);
            }
        }

        /// <summary>
        /// Gets or sets the Author.
        /// </summary>
        public string Author
        {
            get
            {
                return dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(176683), "");
            }
            set
            {
                SetString(Mivoza.Pdf.Core.PdfNames.Author, value);
            }
        }

        /// <summary>
        /// Gets or sets the Subject.
        /// </summary>
        public string Subject
        {
            get
            {
                return dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(183366), "");
            }
            set
            {
                SetString(Mivoza.Pdf.Core.PdfNames.Subject, value);
            }
        }

        /// <summary>
        /// Gets or sets the Keywords.
        /// </summary>
        public string Keywords
        {
            get
            {
                return dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(180274), "");
            }
            set
            {
                SetString(Mivoza.Pdf.Core.PdfNames.Keywords, value);
            }
        }

        /// <summary>
        /// Gets or sets the Creator of the Document.
        /// </summary>
        public string Creator
        {
            get
            {
                return dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(177940), "");
            }
            set
            {
                SetString(Mivoza.Pdf.Core.PdfNames.Creator, value);
            }
        }

        /// <summary>
        /// Gets or sets the Producer of the Document.
        /// </summary>
        public string Producer
        {
            get
            {
                return dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(182028), "");
            }
            set
            {
                SetString(Mivoza.Pdf.Core.PdfNames.Producer, value);
            }
        }

        /// <summary>
        /// Gets or sets the CreationDate.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                string text = dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(607), "");
                // An absent or empty entry reads as MinValue instead of being parsed.
                if (text.Length == 0)
                {
                    return DateTime.MinValue;
                }
                return Mivoza.Pdf.Pcl.VectorDictionary.ParsePdfDate(text);
            }
            set
            {
                // MinValue writes null, the reverse of the getter: setting CreationDate to
                // DateTime.MinValue and reading it back gives MinValue again.
                string item = (value == DateTime.MinValue) ? null : Mivoza.Pdf.Pcl.VectorDictionary.FormatPdfDate(value);
                SetString(Mivoza.Pdf.Core.PdfNames.CreationDate, item);
            }
        }

        /// <summary>
        /// Gets or sets the ModDate.
        /// </summary>
        public DateTime ModifyDate
        {
            get
            {
                string text = dictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(180821), "");
                if (text.Length == 0)
                {
                    return DateTime.MinValue;
                }
                return Mivoza.Pdf.Pcl.VectorDictionary.ParsePdfDate(text);
            }
            set
            {
                string item = (value == DateTime.MinValue) ? null : Mivoza.Pdf.Pcl.VectorDictionary.FormatPdfDate(value);
                SetString(Mivoza.Pdf.Core.PdfNames.ModDate, item);
            }
        }

        /// <summary>
        /// Shared by every setter: a null value writes null into the entry, and any other value,
        /// including empty, is stored as a PDF string.
        /// </summary>
        private void SetString(PdfCosName name, string value)
        {
            if (value == null)
            {
                dictionary[name] = null;
            }
            else
            {
                dictionary[name] = new PdfCosString(value);
            }
        }
    }
}
