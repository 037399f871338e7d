/*
 * Builds a Code 93 barcode on top of the base 1D barcode by setting its allowed characters, its
 * start and stop characters and a table that maps each character to a value and a pattern. It also
 * computes the two check characters. Initialize sets the character rules and fills the table
 * through symbolMap, with values from 0 to 46. GetCheckSumSymbols reads the prepared data and
 * weights each character's value by its distance from the end. It turns each modulo-47 sum back
 * into a character with GetSymbolByValue, and the second sum also counts the first check
 * character.
 */
namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies a "Code 93" compatible barcode.
    /// </summary>
    public class PdfCode93Barcode : Pdf1DBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfCode93Barcode" /> class.
        /// </summary>
        public PdfCode93Barcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfCode93Barcode" /> class with the specified <paramref name="data"/>.
        /// </summary>
        /// <param name="data">The data to encode.</param>
        public PdfCode93Barcode(string data) : this()
        {
            // Runs the parameterless constructor first, then assigns the data through the Data
            // property.
            Data = data;
        }

        /// <summary>
        /// Gets the symbol table as Code 93 symbols; a character with no symbol reads as null.
        /// </summary>
        internal Pdf1DBarcodeSymbolTable<PdfSymbol> symbolMap
        {
            // Each read builds a new table from colorID; looking up a character with no symbol
            // gives null, which the check-sum loops skip.
            get { return new Pdf1DBarcodeSymbolTable<PdfSymbol>(this.colorID); }
        }

        protected override void Initialize()
        {
            startSymbol = '*';
            // The stop character's pattern has seven entries, one more than the six that every
            // data character has.
            stopSymbol = 'ÿ';
            // The 43 data characters of the table; '*' is the start symbol and the shift symbols
            // are written only by the extended barcode.
            allowedSymbols = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
            // With this set, GetCheckSumSymbols returns two check characters instead of null.
            enableCheckSum = true;
            intercharacterGapSize = 0;
            this.symbolMap['0'] = new PdfSymbol('0', 0, new byte[] { 1, 3, 1, 1, 1, 2 });
            this.symbolMap['1'] = new PdfSymbol('1', 1, new byte[] { 1, 1, 1, 2, 1, 3 });
            this.symbolMap['2'] = new PdfSymbol('2', 2, new byte[] { 1, 1, 1, 3, 1, 2 });
            this.symbolMap['3'] = new PdfSymbol('3', 3, new byte[] { 1, 1, 1, 4, 1, 1 });
            this.symbolMap['4'] = new PdfSymbol('4', 4, new byte[] { 1, 2, 1, 1, 1, 3 });
            this.symbolMap['5'] = new PdfSymbol('5', 5, new byte[] { 1, 2, 1, 2, 1, 2 });
            this.symbolMap['6'] = new PdfSymbol('6', 6, new byte[] { 1, 2, 1, 3, 1, 1 });
            this.symbolMap['7'] = new PdfSymbol('7', 7, new byte[] { 1, 1, 1, 1, 1, 4 });
            this.symbolMap['8'] = new PdfSymbol('8', 8, new byte[] { 1, 3, 1, 2, 1, 1 });
            this.symbolMap['9'] = new PdfSymbol('9', 9, new byte[] { 1, 4, 1, 1, 1, 1 });
            this.symbolMap['A'] = new PdfSymbol('A', 10, new byte[] { 2, 1, 1, 1, 1, 3 });
            this.symbolMap['B'] = new PdfSymbol('B', 11, new byte[] { 2, 1, 1, 2, 1, 2 });
            this.symbolMap['C'] = new PdfSymbol('C', 12, new byte[] { 2, 1, 1, 3, 1, 1 });
            this.symbolMap['D'] = new PdfSymbol('D', 13, new byte[] { 2, 2, 1, 1, 1, 2 });
            this.symbolMap['E'] = new PdfSymbol('E', 14, new byte[] { 2, 2, 1, 2, 1, 1 });
            this.symbolMap['F'] = new PdfSymbol('F', 15, new byte[] { 2, 3, 1, 1, 1, 1 });
            this.symbolMap['G'] = new PdfSymbol('G', 16, new byte[] { 1, 1, 2, 1, 1, 3 });
            this.symbolMap['H'] = new PdfSymbol('H', 17, new byte[] { 1, 1, 2, 2, 1, 2 });
            this.symbolMap['I'] = new PdfSymbol('I', 18, new byte[] { 1, 1, 2, 3, 1, 1 });
            this.symbolMap['J'] = new PdfSymbol('J', 19, new byte[] { 1, 2, 2, 1, 1, 2 });
            this.symbolMap['K'] = new PdfSymbol('K', 20, new byte[] { 1, 3, 2, 1, 1, 1 });
            this.symbolMap['L'] = new PdfSymbol('L', 21, new byte[] { 1, 1, 1, 1, 2, 3 });
            this.symbolMap['M'] = new PdfSymbol('M', 22, new byte[] { 1, 1, 1, 2, 2, 2 });
            this.symbolMap['N'] = new PdfSymbol('N', 23, new byte[] { 1, 1, 1, 3, 2, 1 });
            this.symbolMap['O'] = new PdfSymbol('O', 24, new byte[] { 1, 2, 1, 1, 2, 2 });
            this.symbolMap['P'] = new PdfSymbol('P', 25, new byte[] { 1, 3, 1, 1, 2, 1 });
            this.symbolMap['Q'] = new PdfSymbol('Q', 26, new byte[] { 2, 1, 2, 1, 1, 2 });
            this.symbolMap['R'] = new PdfSymbol('R', 27, new byte[] { 2, 1, 2, 2, 1, 1 });
            this.symbolMap['S'] = new PdfSymbol('S', 28, new byte[] { 2, 1, 1, 1, 2, 2 });
            this.symbolMap['T'] = new PdfSymbol('T', 29, new byte[] { 2, 1, 1, 2, 2, 1 });
            this.symbolMap['U'] = new PdfSymbol('U', 30, new byte[] { 2, 2, 1, 1, 2, 1 });
            this.symbolMap['V'] = new PdfSymbol('V', 31, new byte[] { 2, 2, 2, 1, 1, 1 });
            this.symbolMap['W'] = new PdfSymbol('W', 32, new byte[] { 1, 1, 2, 1, 2, 2 });
            this.symbolMap['X'] = new PdfSymbol('X', 33, new byte[] { 1, 1, 2, 2, 2, 1 });
            this.symbolMap['Y'] = new PdfSymbol('Y', 34, new byte[] { 1, 2, 2, 1, 2, 1 });
            this.symbolMap['Z'] = new PdfSymbol('Z', 35, new byte[] { 1, 2, 3, 1, 1, 1 });
            this.symbolMap['-'] = new PdfSymbol('-', 36, new byte[] { 1, 2, 1, 1, 3, 1 });
            this.symbolMap['.'] = new PdfSymbol('.', 37, new byte[] { 3, 1, 1, 1, 1, 2 });
            this.symbolMap[' '] = new PdfSymbol(' ', 38, new byte[] { 3, 1, 1, 2, 1, 1 });
            this.symbolMap['$'] = new PdfSymbol('$', 39, new byte[] { 3, 2, 1, 1, 1, 1 });
            this.symbolMap['/'] = new PdfSymbol('/', 40, new byte[] { 1, 1, 2, 1, 3, 1 });
            this.symbolMap['+'] = new PdfSymbol('+', 41, new byte[] { 1, 1, 3, 1, 2, 1 });
            this.symbolMap['%'] = new PdfSymbol('%', 42, new byte[] { 2, 1, 1, 1, 3, 1 });
            // The start and stop characters both carry value 0, so if either reaches a check-sum
            // loop it adds nothing to the sum.
            this.symbolMap['*'] = new PdfSymbol('*', 0, new byte[] { 1, 1, 1, 1, 4, 1 });
            this.symbolMap['ÿ'] = new PdfSymbol('ÿ', 0, new byte[] { 1, 1, 1, 1, 4, 1, 1 });
            // These four map to values 43 to 46 and can only appear as check characters or as the
            // shift symbols that the extended barcode writes.
            this.symbolMap['û'] = new PdfSymbol('û', 43, new byte[] { 1, 2, 1, 2, 2, 1 });
            this.symbolMap['ü'] = new PdfSymbol('ü', 44, new byte[] { 3, 1, 2, 1, 1, 1 });
            this.symbolMap['ý'] = new PdfSymbol('ý', 45, new byte[] { 3, 1, 1, 1, 2, 1 });
            this.symbolMap['þ'] = new PdfSymbol('þ', 46, new byte[] { 1, 2, 2, 2, 1, 1 });
        }

        internal protected override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                // Both slots start as '\0' and a slot stays so when GetSymbolByValue returns '\0'
                // for its sum.
                char[] symbols = new char[2];
                int sum = 0;
                // The sums run over the string that GetDataToEncode returns for the data field,
                // not over the data field itself.
                string preparedData = GetDataToEncode(data);
                int length = preparedData.Length;
                int position;
                int weightFactor;
                PdfSymbol symbol;
                for (position = 0; position < length; position++)
                {
                    // Weights count from the right: the last character gets 1 and the twentieth
                    // from the end gets 20, because a remainder of 0 is turned into 20. The
                    // twenty-first from the end wraps back to 1.
                    weightFactor = (length - position) % 20;
                    if (weightFactor == 0)
                    {
                        weightFactor = 20;
                    }
                    // A character that the table doesn't know contributes nothing to the sum
                    // instead of failing.
                    symbol = this.symbolMap[preparedData[position]];
                    if (symbol != null)
                    {
                        sum += symbol.Value * weightFactor;
                    }
                }
                // For prepared data "AB", A (10) gets weight 2 and B (11) gets weight 1, so the
                // sum is 20 + 11 = 31. Then 31 mod 47 is 31, the value that the table gives 'V'.
                sum %= 47;
                char checkSum1 = GetSymbolByValue(sum);
                if (checkSum1 != '\0')
                {
                    symbols[0] = checkSum1;
                    // The second sum must include the first check character, so it is appended
                    // before the length is read again. If no character was found, the second sum
                    // covers the data alone.
                    preparedData += checkSum1;
                }
                sum = 0;
                length = preparedData.Length;
                for (position = 0; position < length; position++)
                {
                    // Same weighting as the first pass, but the weights cycle from 1 to 15.
                    weightFactor = (length - position) % 15;
                    if (weightFactor == 0)
                    {
                        weightFactor = 15;
                    }
                    symbol = this.symbolMap[preparedData[position]];
                    if (symbol != null)
                    {
                        sum += symbol.Value * weightFactor;
                    }
                }
                // Continuing "AB" with 'V' appended, the weights are 3, 2 and 1, so the sum is 30
                // + 22 + 31 = 83. Then 83 mod 47 is 36, the value of '-'.
                sum %= 47;
                char checkSum2 = GetSymbolByValue(sum);
                if (checkSum2 != '\0')
                {
                    symbols[1] = checkSum2;
                }
                return symbols;
            }
            // When check sums are disabled no array is created, and callers get null rather than
            // an empty array.
            return null;
        }
    }
}
