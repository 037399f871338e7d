using System;
using System.Globalization;
using System.Security;
using System.Text;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents the XMP metadata stream of a document (the catalog's Metadata entry).
    /// </summary>
    public class PdfXmpMetadata
    {
        private PdfCosStream metadataStream;

        private bool pdfA2B;

        /// <summary>
        /// Initializes new metadata over a new, empty metadata stream; the packet is written from
        /// the document information when the document is saved.
        /// </summary>
        public PdfXmpMetadata()
            : this(new PdfCosStream())
        {
            this.metadataStream[PdfNames.Type] = PdfNames.Metadata;
            this.metadataStream[PdfNames.Subtype] = PdfNames.XML;
        }

        /// <summary>
        /// Initializes the metadata over an existing metadata stream.
        /// </summary>
        /// <param name="metadataStream">The metadata stream.</param>
        internal PdfXmpMetadata(PdfCosStream metadataStream)
        {
            this.metadataStream = metadataStream;
        }

        /// <summary>
        /// Gets the underlying metadata stream.
        /// </summary>
        internal PdfCosStream BaseCosObject
        {
            get { return this.metadataStream; }
        }

        /// <summary>
        /// Gets or sets whether the metadata identifies the document as PDF/A-2B.
        /// </summary>
        internal bool ConnectAddin
        {
            get { return this.pdfA2B; }
            set { this.pdfA2B = value; }
        }

        /// <summary>
        /// Rewrites the XMP packet from the document information, so both carry the same title,
        /// author, subject, keywords, creator, producer and dates.
        /// </summary>
        /// <param name="information">The document information.</param>
        internal void UpdateMetadata(PdfDocumentInformation information)
        {
            StringBuilder xmp = new StringBuilder();
            xmp.Append("<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n");
            xmp.Append("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">\n");
            xmp.Append("<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">\n");
            xmp.Append("<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"");
            if (this.pdfA2B)
            {
                xmp.Append(" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\"");
            }
            xmp.Append(">\n");
            if (!string.IsNullOrEmpty(information.Title))
            {
                xmp.Append("<dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">").Append(SecurityElement.Escape(information.Title)).Append("</rdf:li></rdf:Alt></dc:title>\n");
            }
            if (!string.IsNullOrEmpty(information.Author))
            {
                xmp.Append("<dc:creator><rdf:Seq><rdf:li>").Append(SecurityElement.Escape(information.Author)).Append("</rdf:li></rdf:Seq></dc:creator>\n");
            }
            if (!string.IsNullOrEmpty(information.Subject))
            {
                xmp.Append("<dc:description><rdf:Alt><rdf:li xml:lang=\"x-default\">").Append(SecurityElement.Escape(information.Subject)).Append("</rdf:li></rdf:Alt></dc:description>\n");
            }
            AppendProperty(xmp, "pdf:Keywords", information.Keywords);
            AppendProperty(xmp, "pdf:Producer", information.Producer);
            AppendProperty(xmp, "xmp:CreatorTool", information.Creator);
            AppendDate(xmp, "xmp:CreateDate", information.CreationDate);
            AppendDate(xmp, "xmp:ModifyDate", information.ModifyDate);
            if (this.pdfA2B)
            {
                xmp.Append("<pdfaid:part>2</pdfaid:part>\n<pdfaid:conformance>B</pdfaid:conformance>\n");
            }
            xmp.Append("</rdf:Description>\n</rdf:RDF>\n</x:xmpmeta>\n<?xpacket end=\"w\"?>");

            // Metadata is kept unfiltered, so it stays readable by tools that do not decode it.
            this.metadataStream[PdfNames.Filter] = null;
            this.metadataStream.Stream = Encoding.UTF8.GetBytes(xmp.ToString());
            // Replacing the data is a change, so an incremental save writes the stream again.
            this.metadataStream.InsertOutline = true;
        }

        private static void AppendProperty(StringBuilder xmp, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                xmp.Append('<').Append(name).Append('>').Append(SecurityElement.Escape(value)).Append("</").Append(name).Append(">\n");
            }
        }

        private static void AppendDate(StringBuilder xmp, string name, DateTime value)
        {
            if (value != DateTime.MinValue)
            {
                AppendProperty(xmp, name, value.ToString("yyyy-MM-dd'T'HH:mm:ssK", CultureInfo.InvariantCulture));
            }
        }
    }
}
