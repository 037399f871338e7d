using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents the Code 39 (Code 3 of 9) barcode: digits, capital letters, space and
    /// - . $ / + %, framed by '*' and with an optional modulo 43 check character.
    /// </summary>
    public class PdfCode39Barcode : Pdf1DBarcode
    {
        /// <summary>
        /// The ratio of a wide element to a narrow one; the symbol widths below are written as 1
        /// for narrow and 3 for wide, matching it.
        /// </summary>
        protected double wideToNarrowRatio;

        /// <summary>
        /// Initializes a new instance of the PdfCode39Barcode class.
        /// </summary>
        public PdfCode39Barcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PdfCode39Barcode class with the specified data.
        /// </summary>
        /// <param name="data">The data to encode.</param>
        public PdfCode39Barcode(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Fills the Code 39 symbol table: each symbol has five bars and four spaces, three of
        /// the nine elements wide, and its value is its place in the check sum table.
        /// </summary>
        protected override void Initialize()
        {
            startSymbol = '*';
            stopSymbol = '*';
            allowedSymbols = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
            wideToNarrowRatio = 3;

            colorID['0'] = new BarcodeSymbol('0', 0, new byte[] { 1, 1, 1, 3, 3, 1, 3, 1, 1 });
            colorID['1'] = new BarcodeSymbol('1', 1, new byte[] { 3, 1, 1, 3, 1, 1, 1, 1, 3 });
            colorID['2'] = new BarcodeSymbol('2', 2, new byte[] { 1, 1, 3, 3, 1, 1, 1, 1, 3 });
            colorID['3'] = new BarcodeSymbol('3', 3, new byte[] { 3, 1, 3, 3, 1, 1, 1, 1, 1 });
            colorID['4'] = new BarcodeSymbol('4', 4, new byte[] { 1, 1, 1, 3, 3, 1, 1, 1, 3 });
            colorID['5'] = new BarcodeSymbol('5', 5, new byte[] { 3, 1, 1, 3, 3, 1, 1, 1, 1 });
            colorID['6'] = new BarcodeSymbol('6', 6, new byte[] { 1, 1, 3, 3, 3, 1, 1, 1, 1 });
            colorID['7'] = new BarcodeSymbol('7', 7, new byte[] { 1, 1, 1, 3, 1, 1, 3, 1, 3 });
            colorID['8'] = new BarcodeSymbol('8', 8, new byte[] { 3, 1, 1, 3, 1, 1, 3, 1, 1 });
            colorID['9'] = new BarcodeSymbol('9', 9, new byte[] { 1, 1, 3, 3, 1, 1, 3, 1, 1 });
            colorID['A'] = new BarcodeSymbol('A', 10, new byte[] { 3, 1, 1, 1, 1, 3, 1, 1, 3 });
            colorID['B'] = new BarcodeSymbol('B', 11, new byte[] { 1, 1, 3, 1, 1, 3, 1, 1, 3 });
            colorID['C'] = new BarcodeSymbol('C', 12, new byte[] { 3, 1, 3, 1, 1, 3, 1, 1, 1 });
            colorID['D'] = new BarcodeSymbol('D', 13, new byte[] { 1, 1, 1, 1, 3, 3, 1, 1, 3 });
            colorID['E'] = new BarcodeSymbol('E', 14, new byte[] { 3, 1, 1, 1, 3, 3, 1, 1, 1 });
            colorID['F'] = new BarcodeSymbol('F', 15, new byte[] { 1, 1, 3, 1, 3, 3, 1, 1, 1 });
            colorID['G'] = new BarcodeSymbol('G', 16, new byte[] { 1, 1, 1, 1, 1, 3, 3, 1, 3 });
            colorID['H'] = new BarcodeSymbol('H', 17, new byte[] { 3, 1, 1, 1, 1, 3, 3, 1, 1 });
            colorID['I'] = new BarcodeSymbol('I', 18, new byte[] { 1, 1, 3, 1, 1, 3, 3, 1, 1 });
            colorID['J'] = new BarcodeSymbol('J', 19, new byte[] { 1, 1, 1, 1, 3, 3, 3, 1, 1 });
            colorID['K'] = new BarcodeSymbol('K', 20, new byte[] { 3, 1, 1, 1, 1, 1, 1, 3, 3 });
            colorID['L'] = new BarcodeSymbol('L', 21, new byte[] { 1, 1, 3, 1, 1, 1, 1, 3, 3 });
            colorID['M'] = new BarcodeSymbol('M', 22, new byte[] { 3, 1, 3, 1, 1, 1, 1, 3, 1 });
            colorID['N'] = new BarcodeSymbol('N', 23, new byte[] { 1, 1, 1, 1, 3, 1, 1, 3, 3 });
            colorID['O'] = new BarcodeSymbol('O', 24, new byte[] { 3, 1, 1, 1, 3, 1, 1, 3, 1 });
            colorID['P'] = new BarcodeSymbol('P', 25, new byte[] { 1, 1, 3, 1, 3, 1, 1, 3, 1 });
            colorID['Q'] = new BarcodeSymbol('Q', 26, new byte[] { 1, 1, 1, 1, 1, 1, 3, 3, 3 });
            colorID['R'] = new BarcodeSymbol('R', 27, new byte[] { 3, 1, 1, 1, 1, 1, 3, 3, 1 });
            colorID['S'] = new BarcodeSymbol('S', 28, new byte[] { 1, 1, 3, 1, 1, 1, 3, 3, 1 });
            colorID['T'] = new BarcodeSymbol('T', 29, new byte[] { 1, 1, 1, 1, 3, 1, 3, 3, 1 });
            colorID['U'] = new BarcodeSymbol('U', 30, new byte[] { 3, 3, 1, 1, 1, 1, 1, 1, 3 });
            colorID['V'] = new BarcodeSymbol('V', 31, new byte[] { 1, 3, 3, 1, 1, 1, 1, 1, 3 });
            colorID['W'] = new BarcodeSymbol('W', 32, new byte[] { 3, 3, 3, 1, 1, 1, 1, 1, 1 });
            colorID['X'] = new BarcodeSymbol('X', 33, new byte[] { 1, 3, 1, 1, 3, 1, 1, 1, 3 });
            colorID['Y'] = new BarcodeSymbol('Y', 34, new byte[] { 3, 3, 1, 1, 3, 1, 1, 1, 1 });
            colorID['Z'] = new BarcodeSymbol('Z', 35, new byte[] { 1, 3, 3, 1, 3, 1, 1, 1, 1 });
            colorID['-'] = new BarcodeSymbol('-', 36, new byte[] { 1, 3, 1, 1, 1, 1, 3, 1, 3 });
            colorID['.'] = new BarcodeSymbol('.', 37, new byte[] { 3, 3, 1, 1, 1, 1, 3, 1, 1 });
            colorID[' '] = new BarcodeSymbol(' ', 38, new byte[] { 1, 3, 3, 1, 1, 1, 3, 1, 1 });
            colorID['$'] = new BarcodeSymbol('$', 39, new byte[] { 1, 3, 1, 3, 1, 3, 1, 1, 1 });
            colorID['/'] = new BarcodeSymbol('/', 40, new byte[] { 1, 3, 1, 3, 1, 1, 1, 3, 1 });
            colorID['+'] = new BarcodeSymbol('+', 41, new byte[] { 1, 3, 1, 1, 1, 3, 1, 3, 1 });
            colorID['%'] = new BarcodeSymbol('%', 42, new byte[] { 1, 1, 1, 3, 1, 3, 1, 3, 1 });
            colorID['*'] = new BarcodeSymbol('*', 0, new byte[] { 1, 3, 1, 1, 3, 1, 3, 1, 1 });
        }

        /// <summary>
        /// Returns the modulo 43 check character when the check sum is enabled: the symbol whose
        /// value is the sum of the data symbols' values mod 43. "CODE39" gives 12 + 24 + 13 + 14
        /// + 3 + 9 = 75, and 75 mod 43 = 32, so the check character is 'W'.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                string dataToEncode = GetDataToEncode(data);
                int sum = 0;
                for (int i = 0; i < dataToEncode.Length; i++)
                {
                    sum += colorID[dataToEncode[i]].SymbolValue;
                }

                return new char[] { GetSymbolByValue(sum % 43) };
            }

            return null;
        }
    }
}
