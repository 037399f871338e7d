/*
 * Uses the RM4SCC encoding unchanged and adds only its two constructors.
 */
namespace Mivoza.Pdf.Graphics
{
    public class PdfSingaporePostBarcode : PdfRm4sccBarcode
    {
        public PdfSingaporePostBarcode()
        {
        }

        public PdfSingaporePostBarcode(string data)
          : base(data)
        {
        }
    }
}
