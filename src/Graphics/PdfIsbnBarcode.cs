namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents International Standard Book Number barcode or ISBN.
    /// </summary>
    public class PdfIsbnBarcode : PdfEanBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfIsbnBarcode"/> class.
        /// </summary>
        public PdfIsbnBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfIsbnBarcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public PdfIsbnBarcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // The nine data digits follow the "978" prefix, so the encoded data is twelve digits
            // before its check digit.
            separateCheckDigit = false;
            splitData = true;
            requiredLength = new int[] { 9 };
            groupEncodeCount = groupDisplayCount = 6;
        }

        protected override string GetDataPrefix()
        {
            // This prefix is prepended to the user's nine digits before encoding.
            return "978";
        }
    }
}
