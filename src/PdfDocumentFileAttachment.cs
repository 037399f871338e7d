/*
 * Presents one document attachment as a public object built on a chain of file specification, EF
 * dictionary and embedded file stream. Setters for data, MIME type and dates create any missing
 * link of that chain on demand. The getters that check the chain return null or DateTime.MinValue
 * when a link is missing. Key is the entry name used when the attachment sits in a collection, and
 * the FileName setter keeps it equal to the file name.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents file attachment in the Pdf document.
    /// </summary>
    public class PdfDocumentFileAttachment
    {
        /// <summary>
        /// The root of the chain specification → EF dictionary → embedded file; properties walk the
        /// chain on each access instead of caching the inner objects.
        /// </summary>
        private PdfCosFileSpecification fileSpecification;

        /// <summary>
        /// The name-tree key for this attachment; the collection reads it on insert and fills it in
        /// when it is empty.
        /// </summary>
        private PdfCosString key;

        /// <summary>
        /// Initializes a new instance of PdfDocumentFileAttachment class.
        /// </summary>
        public PdfDocumentFileAttachment()
        {
            // The chain is built from the innermost object outward, so each setter links an object
            // that already exists into its parent.
            var embeddedFile = new PdfCosEmbeddedFile();
            var embeddedFiles = new PdfCosEmbeddedFileDictionary();
            embeddedFiles.EmbeddedFile = embeddedFile;
            this.fileSpecification = new PdfCosFileSpecification();
            this.fileSpecification.EmbeddedFiles = embeddedFiles;
            this.key = new PdfCosString();
            DateTime now = DateTime.Now;
            // Both dates take one captured time, so a new attachment starts with equal creation
            // and modification dates.
            CreationDate = now;
            ModifyDate = now;
        }

        internal PdfDocumentFileAttachment(PdfCosDictionary fileSpecificationDictionary)
        {
            // Data and dates stay as the existing dictionary holds them; only the key starts
            // empty, and the collection replaces it with the stored key.
            this.key = new PdfCosString();
            this.fileSpecification = new PdfCosFileSpecification(fileSpecificationDictionary);
        }

        /// <summary>
        /// Initializes a new instance of the PdfDocumentFileAttachment class with specified file data.
        /// </summary>
        /// <param name="fileData">The file data.</param>
        public PdfDocumentFileAttachment(byte[] fileData)
            : this()
        {
            // This runs after the default constructor, so the dates set there are overwritten by
            // the Payload setter's own timestamps.
            Payload = fileData;
        }

        internal PdfCosFileSpecification FileSpecification
        {
            get
            {
                return fileSpecification;
            }
            set
            {
                fileSpecification = value;
            }
        }

        internal PdfCosString Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        /// <summary>
        /// Gets or sets the file data.
        /// </summary>
        public byte[] Payload
        {
            get
            {
                byte[] result = null;
                if (fileSpecification != null && fileSpecification.EmbeddedFiles != null && fileSpecification.EmbeddedFiles.EmbeddedFile != null)
                {
                    result = fileSpecification.EmbeddedFiles.EmbeddedFile.Data;
                }
                return result;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(146606));
                }
                else
                {
                    // Each missing link is created in turn, so after these three checks the
                    // embedded file exists whatever state the attachment was in.
                    if (fileSpecification == null)
                    {
                        fileSpecification = new PdfCosFileSpecification();
                    }
                    if (fileSpecification.EmbeddedFiles == null)
                    {
                        fileSpecification.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();
                    }
                    if (fileSpecification.EmbeddedFiles.EmbeddedFile == null)
                    {
                        fileSpecification.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();
                    }
                    fileSpecification.EmbeddedFiles.EmbeddedFile.Data = value;
                    // Replacing the data also resets the creation date, not only the modification
                    // date.
                    fileSpecification.EmbeddedFiles.EmbeddedFile.CreationDate = DateTime.Now;
                    fileSpecification.EmbeddedFiles.EmbeddedFile.ModifyDate = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string FileName
        {
            get
            {
                return fileSpecification.FileName;
            }
            set
            {
                // Assigning the current name does nothing, which leaves the key untouched.
                if (value != FileName)
                {
                    fileSpecification.FileName = value;
                    // Keeps the name-tree key equal to the file name, so the collection's string
                    // indexer finds the attachment by its new name.
                    key.Value = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the attached file Mime type.
        /// </summary>
        public string MimeType
        {
            get
            {
                string result = null;
                if (fileSpecification != null && fileSpecification.EmbeddedFiles != null && fileSpecification.EmbeddedFiles.EmbeddedFile != null)
                {
                    result = fileSpecification.EmbeddedFiles.EmbeddedFile.MimeType;
                }
                return result;
            }
            set
            {
                if (fileSpecification == null)
                {
                    fileSpecification = new PdfCosFileSpecification();
                }
                if (fileSpecification.EmbeddedFiles == null)
                {
                    fileSpecification.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();
                }
                if (fileSpecification.EmbeddedFiles.EmbeddedFile == null)
                {
                    fileSpecification.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();
                }
                fileSpecification.EmbeddedFiles.EmbeddedFile.MimeType = value;
                fileSpecification.EmbeddedFiles.EmbeddedFile.ModifyDate = DateTime.Now;
            }
        }

        /// <summary>
        /// Get or set the document attachment description.
        /// </summary>
        public string Description
        {
            get
            {
                return fileSpecification.Description;
            }
            set
            {
                fileSpecification.Description = value;
                // Goes through this class's ModifyDate setter, which builds the chain if needed
                // before it stamps the time.
                ModifyDate = DateTime.Now;
            }
        }

        /// <summary>
        /// Gets or sets the creation date.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                DateTime dateTime = DateTime.MinValue;
                // A missing link yields MinValue instead of being created; only the setters build
                // the chain.
                if (fileSpecification != null && fileSpecification.EmbeddedFiles != null && fileSpecification.EmbeddedFiles.EmbeddedFile != null)
                {
                    dateTime = fileSpecification.EmbeddedFiles.EmbeddedFile.CreationDate;
                }
                return dateTime;
            }
            set
            {
                if (fileSpecification == null)
                {
                    fileSpecification = new PdfCosFileSpecification();
                }
                if (fileSpecification.EmbeddedFiles == null)
                {
                    fileSpecification.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();
                }
                if (fileSpecification.EmbeddedFiles.EmbeddedFile == null)
                {
                    fileSpecification.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();
                }
                fileSpecification.EmbeddedFiles.EmbeddedFile.CreationDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the date of last modification.
        /// </summary>
        public DateTime ModifyDate
        {
            get
            {
                DateTime dateTime = DateTime.MinValue;
                if (fileSpecification != null && fileSpecification.EmbeddedFiles != null && fileSpecification.EmbeddedFiles.EmbeddedFile != null)
                {
                    dateTime = fileSpecification.EmbeddedFiles.EmbeddedFile.ModifyDate;
                }
                return dateTime;
            }
            set
            {
                if (fileSpecification == null)
                {
                    fileSpecification = new PdfCosFileSpecification();
                }
                if (fileSpecification.EmbeddedFiles == null)
                {
                    fileSpecification.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();
                }
                if (fileSpecification.EmbeddedFiles.EmbeddedFile == null)
                {
                    fileSpecification.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();
                }
                fileSpecification.EmbeddedFiles.EmbeddedFile.ModifyDate = value;
            }
        }
    }
}
