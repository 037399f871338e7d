namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents International Standard Serial Number barcode or ISSN.
    /// </summary>
    public class PdfIssnBarcode : PdfEanBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfIssnBarcode"/> class.
        /// </summary>
        public PdfIssnBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfIssnBarcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public PdfIssnBarcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // The nine data digits follow the "977" prefix, so the encoded data is twelve digits
            // before its check digit.
            separateCheckDigit = false;
            splitData = true;
            requiredLength = new int[] { 9 };
            groupEncodeCount = groupDisplayCount = 6;
        }

        protected override string GetDataPrefix()
        {
            // This prefix is prepended to the user's nine digits before encoding.
            return "977";
        }
    }
}
