/// PdfPortfolioItem.cs

using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.Portfolios
{
    /// <summary>
    /// Wraps a file specification that holds one embedded file. Payload, MIME type and both dates
    /// live on the embedded file two levels down, and their setters first create any level that is
    /// missing.
    /// </summary>
    public class PdfPortfolioItem
    {
        #region Nested Types

        #endregion

        #region Fields
        /// <summary>
        /// The file specification; its EmbeddedFiles dictionary and then EmbeddedFile reach the
        /// stored data.
        /// </summary>
        PdfCosFileSpecification attachment;
        /// <summary>
        /// A separate string object that the FileName setter updates together with the
        /// specification's file name.
        /// </summary>
        PdfCosString embeddedFileName;
        PdfPortfolioItemAttributes attributes;
        /// <summary>
        /// Kept only in this object; no setter writes it into the file specification.
        /// </summary>
        PdfPortfolioFolder folder;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the full chain of file specification, embedded-file dictionary and embedded file,
        /// so the getters find data straight away. Both dates get the same captured instant.
        /// </summary>
        public PdfPortfolioItem()
        {
            PdfCosEmbeddedFile embeddedFile = new PdfCosEmbeddedFile();
            PdfCosEmbeddedFileDictionary fileSpec = new PdfCosEmbeddedFileDictionary();
            fileSpec.EmbeddedFile = embeddedFile;
            attachment = new PdfCosFileSpecification();
            attachment.EmbeddedFiles = fileSpec;
            embeddedFileName = new PdfCosString();

            DateTime now = DateTime.Now;
            CreationDate = now;
            ModifyDate = now;
            
        }

        /// <summary>
        /// Wraps an existing specification dictionary. The name string starts empty and is filled
        /// only when FileName is set, and attributes are read from the CI entry when it is a
        /// dictionary.
        /// </summary>
        internal PdfPortfolioItem(PdfCosDictionary container)
        {
            embeddedFileName = new PdfCosString();
            attachment = new PdfCosFileSpecification(container);
            PdfCosDictionary attrContainer = container[PdfNames.CI] as PdfCosDictionary;
            if (attrContainer != null)
                attributes = new PdfPortfolioItemAttributes(attrContainer);
        }

        /// <summary>
        /// Chains to the default constructor so the chain exists before the data is stored.
        /// </summary>
        internal PdfPortfolioItem(byte[] payload)
            : this()
        {
            this.Payload = payload;            
        }

        #endregion
        
        #region Methods

        #endregion

        #region Properties

        internal PdfCosFileSpecification Container
        {
            get { return attachment; }
            set { attachment = value; }
        }

        internal PdfCosString EmbeddedFileName
        {
            get { return embeddedFileName; }
            set { embeddedFileName = value; }
        }

        public byte[] Payload
        {
            get
            {
                // Returns null when any level of the chain is missing, instead of throwing.
                byte[] data = null;
                if (attachment != null && attachment.EmbeddedFiles != null && attachment.EmbeddedFiles.EmbeddedFile != null)
                    data = attachment.EmbeddedFiles.EmbeddedFile.Data;

                return data;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(PdfResources.GetString("PdfPortfoloFile.Exception.0"));

                // create containers first
                if (attachment == null)
                    attachment = new PdfCosFileSpecification();

                if (attachment.EmbeddedFiles == null)
                    attachment.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();


                if (attachment.EmbeddedFiles.EmbeddedFile == null)
                    attachment.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();

                // Storing data resets both the creation and the modification date to now, so an
                // earlier value set through CreationDate is overwritten.
                attachment.EmbeddedFiles.EmbeddedFile.Data = value;
                // update dates
                attachment.EmbeddedFiles.EmbeddedFile.CreationDate = DateTime.Now;
                attachment.EmbeddedFiles.EmbeddedFile.ModifyDate = DateTime.Now;    
            }
        }

        public string FileName
        {
            get
            {
                return attachment.FileName;
            }
            set
            {
                // Setting the current name again is skipped, which also leaves the name string
                // untouched.
                if (value != this.FileName)
                {
                    attachment.FileName = value;
                    embeddedFileName.Value = value;
                }
            }
        }

        public string MimeType
        {
            get
            {
                string mimeType = null;
                // Returns null when any level of the chain is missing.
                if (attachment != null && attachment.EmbeddedFiles != null && attachment.EmbeddedFiles.EmbeddedFile != null)
                    mimeType = attachment.EmbeddedFiles.EmbeddedFile.MimeType;

                return mimeType;
            }
            set
            {
                if (this.attachment == null)
                    this.attachment = new PdfCosFileSpecification();


                if (attachment.EmbeddedFiles == null)
                    attachment.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();


                if (attachment.EmbeddedFiles.EmbeddedFile == null)
                    attachment.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();

                // Changing the MIME type also stamps the modification date.
                attachment.EmbeddedFiles.EmbeddedFile.MimeType = value;
                attachment.EmbeddedFiles.EmbeddedFile.ModifyDate = DateTime.Now;
            }
        }

        public string Description
        {
            get
            {
                return attachment.Description;
            }
            set
            {
                attachment.Description = value;
                // The description is on the specification, but the modification date it stamps is
                // on the embedded file, so this call can create the embedded-file chain.
                ModifyDate = DateTime.Now;
            }
        }

        public DateTime CreationDate
        {
            get
            {
                DateTime val = DateTime.MinValue;
                // Reads DateTime.MinValue when there is no embedded file.
                if (attachment != null && attachment.EmbeddedFiles != null && attachment.EmbeddedFiles.EmbeddedFile != null)
                    val = attachment.EmbeddedFiles.EmbeddedFile.CreationDate;

                return val;
            }
            set
            {
                // Unlike the getter, the setter never fails on a missing level, because it creates
                // each one before storing the date.
                if (this.attachment == null)
                    attachment = new PdfCosFileSpecification();
                if (attachment.EmbeddedFiles == null)
                    attachment.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();
                if (attachment.EmbeddedFiles.EmbeddedFile == null)
                    attachment.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();

                attachment.EmbeddedFiles.EmbeddedFile.CreationDate = value;
            }
        }

        public DateTime ModifyDate
        {
            get
            {
                DateTime val = DateTime.MinValue;
                if (attachment != null && attachment.EmbeddedFiles != null && attachment.EmbeddedFiles.EmbeddedFile != null)
                    val = attachment.EmbeddedFiles.EmbeddedFile.ModifyDate;

                return val;
            }
            set
            {
                if (attachment == null)
				{
					this.attachment = new PdfCosFileSpecification();
				}
				if (attachment.EmbeddedFiles == null)
				{
					attachment.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();
				}
				if (attachment.EmbeddedFiles.EmbeddedFile == null)
					attachment.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();

                attachment.EmbeddedFiles.EmbeddedFile.ModifyDate = value;
            }
        }

        public PdfPortfolioItemAttributes Attributes
        {
            get { return attributes; }
            set
            {
                if (!object.ReferenceEquals(attributes, value))
                {
                    attributes = value;

                    // The attributes go under the CI entry of the specification's own dictionary,
                    // the entry the loading constructor reads them from.
                    if (attributes != null)
                        attachment.CosDictionary[PdfNames.CI] = attributes.CosDictionary;
                    else
                        attachment.CosDictionary[PdfNames.CI] = null;
                }
            }
        }

        public PdfPortfolioFolder Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        #endregion
    }
}
