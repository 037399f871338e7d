using System;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Security;

namespace Mivoza.Pdf
{
    /// <summary>
    /// The PdfDocument class is used to load and save PDF documents.
    /// </summary>
    public abstract class PdfDocument
    {
        /// <summary>
        /// Pdf file.
        /// </summary>
        protected PdfFile pdfFile;

        /// <summary>
        /// File Id.
        /// </summary>
        protected byte[] id;
        /// <summary>
        /// Active security handler.
        /// </summary>
        protected PdfSecurityHandler securityHandler;

        /// <summary>
        /// Initialize an instance of the PdfDocument class.
        /// </summary>
        protected PdfDocument()
        {
            this.pdfFile = new PdfFile();
        }

        internal PdfFile NativeFile
        {
            get
            {
                return this.pdfFile;
            }
        }

        /// <summary>
        /// Gets the document root dictionary.
        /// </summary>
        public PdfCosDictionary CosDictionary
        {
            get
            {
                return this.pdfFile.ListResource;
            }
        }

        /// <summary>
        /// Gets the document ID.
        /// </summary>
        public byte[] ID
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>
        /// Gets the security handler.
        /// </summary>
        public PdfSecurityHandler SecurityHandler
        {
            get
            {
                return this.securityHandler;
            }
        }

        /// <summary>
        /// Init document properties.
        /// </summary>
        /// <param name="file">The native PDF file.</param>
        protected virtual void InitDocument(PdfFile file)
        {
            // The ID is 16 pseudo-random bytes, one Random.Next(256) call per byte, so each value
            // is in 0..255 and a new ID is made on every call.
            Random random = new Random();
            this.id = new byte[16];
            for (int i = 0; i < this.id.Length; i++)
            {
                this.id[i] = (byte)random.Next(256);
            }
        }

        /// <summary>
        /// Save document all modifications in file attachments.
        /// </summary>
        protected virtual void UpdateFileAttachments()
        {
        }

        /// <summary>
        /// Save document to a stream.
        /// </summary>
        /// <param name="stream">The stream where the document is stored.</param>
        public void Save(Stream stream)
        {
            // Passing null saves with no security handler; the cast picks the two-argument
            // overload.
            this.Save(stream, null as PdfSecurityHandler);
        }

        /// <summary>
        /// Save document to a stream using specific security handler.
        /// </summary>
        /// <param name="stream">The stream where the document is stored.</param>
        /// <param name="securityHandler">The security handler used for save.</param>
        public virtual void Save(Stream stream, PdfSecurityHandler securityHandler)
        {
            // The document ID goes to the writer on every save, so saved files share the ID made
            // in InitDocument until it runs again.
            this.pdfFile.WriteFile(stream, this.id, securityHandler);
        }
    }
}
