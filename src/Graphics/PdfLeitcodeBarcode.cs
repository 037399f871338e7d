namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents Ident 2 of 5 barcode or Leitcode.
    /// </summary>
    public class PdfLeitcodeBarcode : PdfCode25InterleavedBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfLeitcodeBarcode"/> class.
        /// </summary>
        public PdfLeitcodeBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfLeitcodeBarcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public PdfLeitcodeBarcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // The length is 13 data digits, and the check digit makes 14 for the text layout
            // below.
            requiredLength = new int[] { 13 };
            showCheckSum = true;
        }


        /// <summary>
        /// The weights 4 and 9 alternate from the first digit. For example, "10" gives 4, and (10 -
        /// 4) % 10 = 6.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            char[] symbols = new char[1];
            int i, sum = 0;
            int[] factors = new int[] { 4, 9 };

            for (i = 0; i < data.Length; i++)
                sum += (data[i] - '0') * factors[i % 2];

            sum %= 10;
            sum = (10 - sum) % 10;
            symbols[0] = (char)('0' + sum);

            return symbols;
        }

        protected override string GetBarcodeText()
        {
            var text = base.GetBarcodeText();
            // The layout groups the text as 5-3-3-2-1 and needs exactly 14 characters, or
            // Substring throws.
            text = string.Concat(text.Substring(0, 5), " - ", text.Substring(5, 3), " ", text.Substring(8, 3), " - ", text.Substring(11, 2), " ", text.Substring(13, 1));
            return text;
        }
    }
}
