namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents International Standard Music Number barcode or ISMN.
    /// </summary>
    public class PdfIsmnBarcode : PdfEanBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfIsmnBarcode"/> class.
        /// </summary>
        public PdfIsmnBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfIsmnBarcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public PdfIsmnBarcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // The nine data digits follow the "979" prefix, so the encoded data is twelve digits
            // before its check digit.
            separateCheckDigit = false;
            splitData = true;
            requiredLength = new int[] { 9 };
            groupEncodeCount = groupDisplayCount = 6;
        }

        protected override string GetDataPrefix()
        {
            // This prefix is prepended to the user's nine digits before encoding.
            return "979";
        }
    }
}
