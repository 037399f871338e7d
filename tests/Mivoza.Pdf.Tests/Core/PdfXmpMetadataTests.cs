/*
 * UpdatePacket rewrites a loaded XMP packet from document information values and a chosen PDF/A
 * level. Unrelated properties such as DocumentID stay, the producer attribute gives way to a
 * producer element holding the new value, and the old part 2 is replaced by part 1 with
 * conformance B. The xpacket header and trailer are kept as they were.
 */
using System.Text;
using Mivoza.Pdf.Standards;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class PdfXmpMetadataTests
    {
        [Fact]
        public void LoadedPacketKeepsItsOtherPropertiesAndNamesTheChosenLevel()
        {
            const string packet = "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?><x:xmpmeta xmlns:x=\"adobe:ns:meta/\">"
                + "<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\"><rdf:Description rdf:about=\"\" xmlns:xmpMM=\"http://ns.adobe.com/xap/1.0/mm/\""
                + " xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\" pdf:Producer=\"Old\"><xmpMM:DocumentID>uuid:1</xmpMM:DocumentID>"
                + "<pdfaid:part xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">2</pdfaid:part></rdf:Description></rdf:RDF></x:xmpmeta><?xpacket end=\"w\"?>";

            // Only the producer is set; the other document information values are empty.
            string[] values = { "", null, null, null, "New", null, null, null };
            // The fifth entry of the values array is the producer, and PdfA1b selects part 1 with
            // conformance B.
            string xmp = Encoding.UTF8.GetString(PdfXmpMetadata.UpdatePacket(Encoding.UTF8.GetBytes(packet), values, PdfAFormat.PdfA1b));

            Assert.Contains("<xmpMM:DocumentID>uuid:1</xmpMM:DocumentID>", xmp);
            Assert.Contains("<pdf:Producer>New</pdf:Producer>", xmp);
            Assert.DoesNotContain("Old", xmp);
            Assert.Contains("<pdfaid:part>1</pdfaid:part>", xmp);
            Assert.Contains("<pdfaid:conformance>B</pdfaid:conformance>", xmp);
            // Finding ">2<" would mean the old pdfaid:part value had been left beside the new one.
            Assert.DoesNotContain(">2<", xmp);
            Assert.DoesNotContain("dc:title", xmp);
            Assert.StartsWith("<?xpacket begin=\"\uFEFF\"", xmp);
            Assert.EndsWith("<?xpacket end=\"w\"?>", xmp);
        }
    }
}
