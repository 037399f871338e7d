namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents Japanese Article Number barcode or JAN-13.
    /// </summary>
    public class PdfJan13Barcode : PdfEanBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfJan13Barcode"/> class.
        /// </summary>
        public PdfJan13Barcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfJan13Barcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public PdfJan13Barcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // The prefix "49" has two digits, so ten user digits give twelve before the check
            // digit.
            separateCheckDigit = false;
            splitData = true;
            requiredLength = new int[] { 10 };
            groupEncodeCount = groupDisplayCount = 6;
        }

        protected override string GetDataPrefix()
        {
            // This prefix is prepended to the user's ten digits before encoding.
            return "49";
        }
    }
}
