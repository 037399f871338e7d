namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents ID Ident 2 of 5 barcode or Identcode.
    /// </summary>
    public class PdfIdentcodeBarcode : PdfCode25InterleavedBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfIdentcodeBarcode"/> class.
        /// </summary>
        public PdfIdentcodeBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfIdentcodeBarcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public PdfIdentcodeBarcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            // The base setup runs first so that the length and check digit settings below override
            // its defaults.
            base.Initialize();

            requiredLength = new int[] { 11 };
            showCheckSum = true;
        }

        /// <summary>
        /// The check digit weights the data digits alternately by 4 and 9, starting at the first
        /// digit. For example, "12" gives 1*4 + 2*9 = 22, then 22 % 10 = 2, then (10 - 2) % 10 = 8.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            char[] symbols = new char[1];
            int i, sum = 0;
            int[] factors = new int[] { 4, 9 };

            for (i = 0; i < data.Length; i++)
                sum += (data[i] - '0') * factors[i % 2];

            sum %= 10;
            // The outer % 10 turns a remainder of 0 into check digit 0 instead of 10.
            sum = (10 - sum) % 10;
            symbols[0] = (char)('0' + sum);

            return symbols;
        }

        protected override string GetBarcodeText()
        {
            var text = base.GetBarcodeText();
            // The text layout assumes 11 data digits plus 1 check digit, as required by
            // requiredLength; any other text length makes Substring throw.
            text = string.Concat(text.Substring(0, 2), " - ", text.Substring(2, 3), " ", text.Substring(5, 3), " - ", text.Substring(8, 3), " ", text.Substring(11, 1));
            return text;
        }
    }
}
