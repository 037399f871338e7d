using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Standards;

namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents the XMP metadata stream of a document (the catalog's Metadata entry).
    /// </summary>
    public class PdfXmpMetadata
    {
        private PdfCosStream metadataStream;

        private PdfAFormat? pdfAFormat;

        private const string RdfNamespace = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";

        /// <summary>
        /// The packet a new metadata stream starts from.
        /// </summary>
        private const string EmptyPacket = "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">\n<rdf:RDF xmlns:rdf=\"" + RdfNamespace + "\">\n<rdf:Description rdf:about=\"\">\n</rdf:Description>\n</rdf:RDF>\n</x:xmpmeta>\n<?xpacket end=\"w\"?>";

        /// <summary>
        /// The properties UpdatePacket sets, in the order of its values: prefix, name, namespace
        /// and the array that holds the value (a language alternative, an ordered list, or none).
        /// The PDF/A part and conformance come last.
        /// </summary>
        private static readonly string[][] Properties = new string[][]
        {
            new string[] { "dc", "title", "http://purl.org/dc/elements/1.1/", "Alt" },
            new string[] { "dc", "creator", "http://purl.org/dc/elements/1.1/", "Seq" },
            new string[] { "dc", "description", "http://purl.org/dc/elements/1.1/", "Alt" },
            new string[] { "pdf", "Keywords", "http://ns.adobe.com/pdf/1.3/", "" },
            new string[] { "pdf", "Producer", "http://ns.adobe.com/pdf/1.3/", "" },
            new string[] { "xmp", "CreatorTool", "http://ns.adobe.com/xap/1.0/", "" },
            new string[] { "xmp", "CreateDate", "http://ns.adobe.com/xap/1.0/", "" },
            new string[] { "xmp", "ModifyDate", "http://ns.adobe.com/xap/1.0/", "" },
            new string[] { "pdfaid", "part", "http://www.aiim.org/pdfa/ns/id/", "" },
            new string[] { "pdfaid", "conformance", "http://www.aiim.org/pdfa/ns/id/", "" },
        };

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
        /// Gets or sets the PDF/A level the metadata identifies the document with; null leaves the
        /// identification as it stands.
        /// </summary>
        internal PdfAFormat? PdfALevel
        {
            get { return this.pdfAFormat; }
            set { this.pdfAFormat = value; }
        }

        /// <summary>
        /// Sets the title, author, subject, keywords, creator, producer and dates of the document
        /// information, and the PDF/A identification, in the XMP packet; the rest of a loaded
        /// packet stays.
        /// </summary>
        /// <param name="information">The document information.</param>
        internal void UpdateMetadata(PdfDocumentInformation information)
        {
            PdfBlockStream packet = this.metadataStream.InternalStream != null ? this.metadataStream.DecodedStream as PdfBlockStream : null;
            string[] values = new string[]
            {
                information.Title, information.Author, information.Subject, information.Keywords, information.Producer, information.Creator,
                FormatDate(information.CreationDate), FormatDate(information.ModifyDate),
            };
            byte[] data = UpdatePacket(packet != null ? packet.ToArray() : null, values, this.pdfAFormat);

            // Metadata is kept unfiltered, so it stays readable by tools that do not decode it.
            this.metadataStream[PdfNames.Filter] = null;
            this.metadataStream.Stream = data;
            // Replacing the data is a change, so an incremental save writes the stream again.
            this.metadataStream.IsModified = true;
        }

        /// <summary>
        /// Sets the properties in the packet, each in place of what the packet held for it, and
        /// keeps everything else. A null or empty value leaves its property as it stands. Without
        /// a packet, or for one that is no XMP, the empty packet is filled.
        /// </summary>
        /// <param name="packet">The packet bytes, or null.</param>
        /// <param name="values">The values of the properties before the PDF/A ones, in order.</param>
        /// <param name="format">The PDF/A level, or null to keep the identification.</param>
        internal static byte[] UpdatePacket(byte[] packet, string[] values, PdfAFormat? format)
        {
            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = true;
            XmlElement rdf = null;

            try
            {
                document.Load(new MemoryStream(packet ?? new byte[0]));
                rdf = document.GetElementsByTagName("RDF", RdfNamespace)[0] as XmlElement;
            }
            catch (XmlException)
            {
            }

            if (rdf == null)
            {
                document.LoadXml(EmptyPacket);
                rdf = document.GetElementsByTagName("RDF", RdfNamespace)[0] as XmlElement;
            }

            string[] all = new string[Properties.Length];
            Array.Copy(values, all, values.Length);

            if (format != null)
            {
                all[Properties.Length - 2] = format == PdfAFormat.PdfA2B ? "2" : "1";
                all[Properties.Length - 1] = "B";
            }

            List<XmlElement> descriptions = new List<XmlElement>();

            foreach (XmlNode node in rdf.ChildNodes)
            {
                if (node.LocalName == "Description" && node.NamespaceURI == RdfNamespace)
                {
                    descriptions.Add((XmlElement)node);
                }
            }

            if (descriptions.Count == 0)
            {
                descriptions.Add((XmlElement)rdf.AppendChild(document.CreateElement("rdf", "Description", RdfNamespace)));
                descriptions[0].SetAttribute("about", RdfNamespace, "");
            }

            for (int i = 0; i < Properties.Length; i++)
            {
                if (!string.IsNullOrEmpty(all[i]))
                {
                    SetProperty(document, descriptions, Properties[i], all[i]);
                }
            }

            return Encoding.UTF8.GetBytes(document.OuterXml);
        }

        /// <summary>
        /// Removes the property from every description, as an element with the line break after
        /// it or as an attribute, and adds it to the first with the value.
        /// </summary>
        private static void SetProperty(XmlDocument document, List<XmlElement> descriptions, string[] property, string value)
        {
            foreach (XmlElement description in descriptions)
            {
                description.RemoveAttribute(property[1], property[2]);

                for (XmlNode child = description.FirstChild; child != null;)
                {
                    XmlNode next = child.NextSibling;

                    if (child.LocalName == property[1] && child.NamespaceURI == property[2])
                    {
                        if (next is XmlWhitespace)
                        {
                            XmlNode whitespace = next;
                            next = next.NextSibling;
                            description.RemoveChild(whitespace);
                        }

                        description.RemoveChild(child);
                    }

                    child = next;
                }
            }

            XmlElement target = descriptions[0];

            if (target.GetNamespaceOfPrefix(property[0]).Length == 0)
            {
                target.SetAttribute("xmlns:" + property[0], property[2]);
            }

            XmlElement element = document.CreateElement(property[0], property[1], property[2]);
            XmlElement holder = element;

            if (property[3].Length > 0)
            {
                holder = document.CreateElement("rdf", "li", RdfNamespace);
                element.AppendChild(document.CreateElement("rdf", property[3], RdfNamespace)).AppendChild(holder);

                if (property[3] == "Alt")
                {
                    holder.SetAttribute("xml:lang", "x-default");
                }
            }

            holder.InnerText = value;
            target.AppendChild(element);
            target.AppendChild(document.CreateWhitespace("\n"));
        }

        private static string FormatDate(DateTime value)
        {
            return value != DateTime.MinValue ? value.ToString("yyyy-MM-dd'T'HH:mm:ssK", CultureInfo.InvariantCulture) : null;
        }
    }
}
