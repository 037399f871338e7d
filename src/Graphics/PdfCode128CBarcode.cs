/*
 * Builds Code 128 set C barcodes, where each pair of decimal digits becomes one symbol. Initialize
 * fills the colorID table: each character maps to its symbol value and its bar/space module
 * widths. GetDataToEncode splits the digits into pairs and turns each pair into the character
 * whose code equals the pair's number. GetCheckSymbol reads the same pairs from GetDataForChecksum
 * to build the weighted mod 103 check symbol. When a subclass makes StartsWithFnc1 true,
 * GetBarcodeSymbols builds the whole sequence itself; otherwise the base class does. Subclasses
 * change the data and the prefix through GetDataForChecksum and StartsWithFnc1.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents the Code 128 set C barcode.
    /// </summary>
    public class PdfCode128CBarcode : PdfCode128Barcode
    {
        /// <summary>
        /// Table key for the symbol of value 101 (0x65) set in Initialize.
        /// </summary>
        internal const char nodeToken = 'ú';
        /// <summary>
        /// Same character as the literal 'û' that Initialize uses as the key for value 100.
        /// </summary>
        internal const char previousLock = 'û';

        /// <summary>
        /// The name of this code set; the mixed encoder tracks the current set by it.
        /// </summary>
        internal const string CodeName = "C";

        /// <summary>
        /// Initializes a new instance of the <c>PdfCode128CBarcode</c> class.
        /// </summary>
        public PdfCode128CBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>PdfCode128CBarcode</c> class.
        /// </summary>
        /// <param name="data">Barcode data.</param>
        public PdfCode128CBarcode(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Initializes the barcode data.
        /// </summary>
        protected override void Initialize()
        {
            // The base setup runs first, so the assignments below replace anything it puts in
            // these fields.
            base.Initialize();

            // The start character is given value 105 (0x69) below, and the check sum starts from
            // that value.
            startSymbol = 'þ';
            allowedSymbols = XmlFileSite.SaveToolbox(232049);

            // Each data entry is keyed by the character whose code equals its value, so
            // GetDataToEncode's (char)int.Parse output finds it directly: pair "34" becomes
            // '\x22', which is '"', the entry with value 34. Each pattern has six widths summing
            // to 11 modules, e.g. 2+1+2+2+2+2 here.
            colorID['\x0'] = new Pdf1DBarcodeSymbol('\x0', 0, new byte[] { 2, 1, 2, 2, 2, 2 });
            colorID['\x1'] = new Pdf1DBarcodeSymbol('\x1', 1, new byte[] { 2, 2, 2, 1, 2, 2 });
            colorID['\x2'] = new Pdf1DBarcodeSymbol('\x2', 2, new byte[] { 2, 2, 2, 2, 2, 1 });
            colorID['\x3'] = new Pdf1DBarcodeSymbol('\x3', 3, new byte[] { 1, 2, 1, 2, 2, 3 });
            colorID['\x4'] = new Pdf1DBarcodeSymbol('\x4', 4, new byte[] { 1, 2, 1, 3, 2, 2 });
            colorID['\x5'] = new Pdf1DBarcodeSymbol('\x5', 5, new byte[] { 1, 3, 1, 2, 2, 2 });
            colorID['\x6'] = new Pdf1DBarcodeSymbol('\x6', 6, new byte[] { 1, 2, 2, 2, 1, 3 });
            colorID['\x7'] = new Pdf1DBarcodeSymbol('\x7', 7, new byte[] { 1, 2, 2, 3, 1, 2 });
            colorID['\x8'] = new Pdf1DBarcodeSymbol('\x8', 8, new byte[] { 1, 3, 2, 2, 1, 2 });
            colorID['\x9'] = new Pdf1DBarcodeSymbol('\x9', 9, new byte[] { 2, 2, 1, 2, 1, 3 });
            colorID['\xa'] = new Pdf1DBarcodeSymbol('\xa', 10, new byte[] { 2, 2, 1, 3, 1, 2 });
            colorID['\xb'] = new Pdf1DBarcodeSymbol('\xb', 11, new byte[] { 2, 3, 1, 2, 1, 2 });
            colorID['\xc'] = new Pdf1DBarcodeSymbol('\xc', 12, new byte[] { 1, 1, 2, 2, 3, 2 });
            colorID['\xd'] = new Pdf1DBarcodeSymbol('\xd', 13, new byte[] { 1, 2, 2, 1, 3, 2 });
            colorID['\xe'] = new Pdf1DBarcodeSymbol('\xe', 14, new byte[] { 1, 2, 2, 2, 3, 1 });
            colorID['\xf'] = new Pdf1DBarcodeSymbol('\xf', 15, new byte[] { 1, 1, 3, 2, 2, 2 });
            colorID['\x10'] = new Pdf1DBarcodeSymbol('\x10', 16, new byte[] { 1, 2, 3, 1, 2, 2 });
            colorID['\x11'] = new Pdf1DBarcodeSymbol('\x11', 17, new byte[] { 1, 2, 3, 2, 2, 1 });
            colorID['\x12'] = new Pdf1DBarcodeSymbol('\x12', 18, new byte[] { 2, 2, 3, 2, 1, 1 });
            colorID['\x13'] = new Pdf1DBarcodeSymbol('\x13', 19, new byte[] { 2, 2, 1, 1, 3, 2 });
            colorID['\x14'] = new Pdf1DBarcodeSymbol('\x14', 20, new byte[] { 2, 2, 1, 2, 3, 1 });
            colorID['\x15'] = new Pdf1DBarcodeSymbol('\x15', 21, new byte[] { 2, 1, 3, 2, 1, 2 });
            colorID['\x16'] = new Pdf1DBarcodeSymbol('\x16', 22, new byte[] { 2, 2, 3, 1, 1, 2 });
            colorID['\x17'] = new Pdf1DBarcodeSymbol('\x17', 23, new byte[] { 3, 1, 2, 1, 3, 1 });
            colorID['\x18'] = new Pdf1DBarcodeSymbol('\x18', 24, new byte[] { 3, 1, 1, 2, 2, 2 });
            colorID['\x19'] = new Pdf1DBarcodeSymbol('\x19', 25, new byte[] { 3, 2, 1, 1, 2, 2 });
            colorID['\x1a'] = new Pdf1DBarcodeSymbol('\x1a', 26, new byte[] { 3, 2, 1, 2, 2, 1 });
            colorID['\x1b'] = new Pdf1DBarcodeSymbol('\x1b', 27, new byte[] { 3, 1, 2, 2, 1, 2 });
            colorID['\x1c'] = new Pdf1DBarcodeSymbol('\x1c', 28, new byte[] { 3, 2, 2, 1, 1, 2 });
            colorID['\x1d'] = new Pdf1DBarcodeSymbol('\x1d', 29, new byte[] { 3, 2, 2, 2, 1, 1 });
            colorID['\x1e'] = new Pdf1DBarcodeSymbol('\x1e', 30, new byte[] { 2, 1, 2, 1, 2, 3 });
            colorID['\x1f'] = new Pdf1DBarcodeSymbol('\x1f', 31, new byte[] { 2, 1, 2, 3, 2, 1 });
            // The keys become printable characters from here, but each character's code still
            // equals the value, e.g. ' ' is 32.
            colorID[' '] = new Pdf1DBarcodeSymbol(' ', 32, new byte[] { 2, 3, 2, 1, 2, 1 });
            colorID['!'] = new Pdf1DBarcodeSymbol('!', 33, new byte[] { 1, 1, 1, 3, 2, 3 });
            colorID['"'] = new Pdf1DBarcodeSymbol('"', 34, new byte[] { 1, 3, 1, 1, 2, 3 });
            colorID['#'] = new Pdf1DBarcodeSymbol('#', 35, new byte[] { 1, 3, 1, 3, 2, 1 });
            colorID['$'] = new Pdf1DBarcodeSymbol('$', 36, new byte[] { 1, 1, 2, 3, 1, 3 });
            colorID['%'] = new Pdf1DBarcodeSymbol('%', 37, new byte[] { 1, 3, 2, 1, 1, 3 });
            colorID['&'] = new Pdf1DBarcodeSymbol('&', 38, new byte[] { 1, 3, 2, 3, 1, 1 });
            colorID['\''] = new Pdf1DBarcodeSymbol('\'', 39, new byte[] { 2, 1, 1, 3, 1, 3 });
            colorID['('] = new Pdf1DBarcodeSymbol('(', 40, new byte[] { 2, 3, 1, 1, 1, 3 });
            colorID[')'] = new Pdf1DBarcodeSymbol(')', 41, new byte[] { 2, 3, 1, 3, 1, 1 });
            colorID['*'] = new Pdf1DBarcodeSymbol('*', 42, new byte[] { 1, 1, 2, 1, 3, 3 });
            colorID['+'] = new Pdf1DBarcodeSymbol('+', 43, new byte[] { 1, 1, 2, 3, 3, 1 });
            colorID[','] = new Pdf1DBarcodeSymbol(',', 44, new byte[] { 1, 3, 2, 1, 3, 1 });
            colorID['-'] = new Pdf1DBarcodeSymbol('-', 45, new byte[] { 1, 1, 3, 1, 2, 3 });
            colorID['.'] = new Pdf1DBarcodeSymbol('.', 46, new byte[] { 1, 1, 3, 3, 2, 1 });
            colorID['/'] = new Pdf1DBarcodeSymbol('/', 47, new byte[] { 1, 3, 3, 1, 2, 1 });
            colorID['0'] = new Pdf1DBarcodeSymbol('0', 48, new byte[] { 3, 1, 3, 1, 2, 1 });
            colorID['1'] = new Pdf1DBarcodeSymbol('1', 49, new byte[] { 2, 1, 1, 3, 3, 1 });
            colorID['2'] = new Pdf1DBarcodeSymbol('2', 50, new byte[] { 2, 3, 1, 1, 3, 1 });
            colorID['3'] = new Pdf1DBarcodeSymbol('3', 51, new byte[] { 2, 1, 3, 1, 1, 3 });
            colorID['4'] = new Pdf1DBarcodeSymbol('4', 52, new byte[] { 2, 1, 3, 3, 1, 1 });
            colorID['5'] = new Pdf1DBarcodeSymbol('5', 53, new byte[] { 2, 1, 3, 1, 3, 1 });
            colorID['6'] = new Pdf1DBarcodeSymbol('6', 54, new byte[] { 3, 1, 1, 1, 2, 3 });
            colorID['7'] = new Pdf1DBarcodeSymbol('7', 55, new byte[] { 3, 1, 1, 3, 2, 1 });
            colorID['8'] = new Pdf1DBarcodeSymbol('8', 56, new byte[] { 3, 3, 1, 1, 2, 1 });
            colorID['9'] = new Pdf1DBarcodeSymbol('9', 57, new byte[] { 3, 1, 2, 1, 1, 3 });
            colorID[':'] = new Pdf1DBarcodeSymbol(':', 58, new byte[] { 3, 1, 2, 3, 1, 1 });
            colorID[';'] = new Pdf1DBarcodeSymbol(';', 59, new byte[] { 3, 3, 2, 1, 1, 1 });
            colorID['<'] = new Pdf1DBarcodeSymbol('<', 60, new byte[] { 3, 1, 4, 1, 1, 1 });
            colorID['='] = new Pdf1DBarcodeSymbol('=', 61, new byte[] { 2, 2, 1, 4, 1, 1 });
            colorID['>'] = new Pdf1DBarcodeSymbol('>', 62, new byte[] { 4, 3, 1, 1, 1, 1 });
            colorID['?'] = new Pdf1DBarcodeSymbol('?', 63, new byte[] { 1, 1, 1, 2, 2, 4 });
            colorID['@'] = new Pdf1DBarcodeSymbol('@', 64, new byte[] { 1, 1, 1, 4, 2, 2 });
            colorID['A'] = new Pdf1DBarcodeSymbol('A', 65, new byte[] { 1, 2, 1, 1, 2, 4 });
            colorID['B'] = new Pdf1DBarcodeSymbol('B', 66, new byte[] { 1, 2, 1, 4, 2, 1 });
            colorID['C'] = new Pdf1DBarcodeSymbol('C', 67, new byte[] { 1, 4, 1, 1, 2, 2 });
            colorID['D'] = new Pdf1DBarcodeSymbol('D', 68, new byte[] { 1, 4, 1, 2, 2, 1 });
            colorID['E'] = new Pdf1DBarcodeSymbol('E', 69, new byte[] { 1, 1, 2, 2, 1, 4 });
            colorID['F'] = new Pdf1DBarcodeSymbol('F', 70, new byte[] { 1, 1, 2, 4, 1, 2 });
            colorID['G'] = new Pdf1DBarcodeSymbol('G', 71, new byte[] { 1, 2, 2, 1, 1, 4 });
            colorID['H'] = new Pdf1DBarcodeSymbol('H', 72, new byte[] { 1, 2, 2, 4, 1, 1 });
            colorID['I'] = new Pdf1DBarcodeSymbol('I', 73, new byte[] { 1, 4, 2, 1, 1, 2 });
            colorID['J'] = new Pdf1DBarcodeSymbol('J', 74, new byte[] { 1, 4, 2, 2, 1, 1 });
            colorID['K'] = new Pdf1DBarcodeSymbol('K', 75, new byte[] { 2, 4, 1, 2, 1, 1 });
            colorID['L'] = new Pdf1DBarcodeSymbol('L', 76, new byte[] { 2, 2, 1, 1, 1, 4 });
            colorID['M'] = new Pdf1DBarcodeSymbol('M', 77, new byte[] { 4, 1, 3, 1, 1, 1 });
            colorID['N'] = new Pdf1DBarcodeSymbol('N', 78, new byte[] { 2, 4, 1, 1, 1, 2 });
            colorID['O'] = new Pdf1DBarcodeSymbol('O', 79, new byte[] { 1, 3, 4, 1, 1, 1 });
            colorID['P'] = new Pdf1DBarcodeSymbol('P', 80, new byte[] { 1, 1, 1, 2, 4, 2 });
            colorID['Q'] = new Pdf1DBarcodeSymbol('Q', 81, new byte[] { 1, 2, 1, 1, 4, 2 });
            colorID['R'] = new Pdf1DBarcodeSymbol('R', 82, new byte[] { 1, 2, 1, 2, 4, 1 });
            colorID['S'] = new Pdf1DBarcodeSymbol('S', 83, new byte[] { 1, 1, 4, 2, 1, 2 });
            colorID['T'] = new Pdf1DBarcodeSymbol('T', 84, new byte[] { 1, 2, 4, 1, 1, 2 });
            colorID['U'] = new Pdf1DBarcodeSymbol('U', 85, new byte[] { 1, 2, 4, 2, 1, 1 });
            colorID['V'] = new Pdf1DBarcodeSymbol('V', 86, new byte[] { 4, 1, 1, 2, 1, 2 });
            colorID['W'] = new Pdf1DBarcodeSymbol('W', 87, new byte[] { 4, 2, 1, 1, 1, 2 });
            colorID['X'] = new Pdf1DBarcodeSymbol('X', 88, new byte[] { 4, 2, 1, 2, 1, 1 });
            colorID['Y'] = new Pdf1DBarcodeSymbol('Y', 89, new byte[] { 2, 1, 2, 1, 4, 1 });
            colorID['Z'] = new Pdf1DBarcodeSymbol('Z', 90, new byte[] { 2, 1, 4, 1, 2, 1 });
            colorID['['] = new Pdf1DBarcodeSymbol('[', 91, new byte[] { 4, 1, 2, 1, 2, 1 });
            colorID['\\'] = new Pdf1DBarcodeSymbol('\\', 92, new byte[] { 1, 1, 1, 1, 4, 3 });
            colorID[']'] = new Pdf1DBarcodeSymbol(']', 93, new byte[] { 1, 1, 1, 3, 4, 1 });
            colorID['^'] = new Pdf1DBarcodeSymbol('^', 94, new byte[] { 1, 3, 1, 1, 4, 1 });
            colorID['_'] = new Pdf1DBarcodeSymbol('_', 95, new byte[] { 1, 1, 4, 1, 1, 3 });
            colorID['`'] = new Pdf1DBarcodeSymbol('`', 96, new byte[] { 1, 1, 4, 3, 1, 1 });
            colorID['a'] = new Pdf1DBarcodeSymbol('a', 97, new byte[] { 4, 1, 1, 1, 1, 3 });
            colorID['b'] = new Pdf1DBarcodeSymbol('b', 98, new byte[] { 4, 1, 1, 3, 1, 1 });
            colorID['c'] = new Pdf1DBarcodeSymbol('c', 99, new byte[] { 1, 1, 3, 1, 4, 1 });
            // Values above 99 are keyed by characters outside the range 0 to 99 that a digit pair
            // can produce, so no data pair can reach them. 'ð', with value 102, is the FNC1 that
            // GetBarcodeSymbols emits and GetCheckSymbol weighs.
            colorID['ð'] = new Pdf1DBarcodeSymbol('ð', 0x66, new byte[] { 4, 1, 1, 1, 3, 1 });
            colorID[nodeToken] = new Pdf1DBarcodeSymbol(nodeToken, 0x65, new byte[] { 3, 1, 1, 1, 4, 1 });
            colorID['û'] = new Pdf1DBarcodeSymbol('û', 100, new byte[] { 1, 1, 4, 1, 3, 1 });
            // Keyed by startSymbol itself, so GetCheckSymbol can read the start value 105 through
            // colorID[startSymbol].
            colorID[startSymbol] = new Pdf1DBarcodeSymbol(startSymbol, 0x69, new byte[] { 2, 1, 1, 2, 3, 2 });
            // This entry has seven widths totalling 13 modules instead of six, and its value of -1
            // is not a data value.
            colorID['ÿ'] = new Pdf1DBarcodeSymbol('ÿ', -1, new byte[] { 2, 3, 3, 1, 1, 1, 2 });
        }

        /// <summary>
        /// Gets check sum symbol.
        /// </summary>
        /// <returns>Check sum symbol.</returns>
        protected internal override char[] GetCheckSumSymbols()
        {
            // With the check sum off, callers get null rather than an empty array.
            if (enableCheckSum)
            {
                return new char[] { this.GetCheckSymbol() };
            }

            return null;
        }

        /// <summary>
        /// Gets whether FNC1 stands ahead of the data, as in the GS1 barcodes on set C; the check
        /// symbol then counts it at the first position.
        /// </summary>
        protected virtual bool StartsWithFnc1
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the symbols to draw. With FNC1 they are start, FNC1, the digits of
        /// GetDataForChecksum in pairs (the data with its own check digit), the Code 128 check
        /// symbol and stop.
        /// </summary>
        protected override string GetBarcodeSymbols()
        {
            // Without FNC1 the base class builds the symbol sequence.
            if (!this.StartsWithFnc1)
            {
                return base.GetBarcodeSymbols();
            }
            // The start and stop parts become empty strings when the character is unset or when
            // showStartStopCharacters is false.
            string start = startSymbol == default(char) || !showStartStopCharacters ? "" : new string(startSymbol, 1);
            string stop = stopSymbol == default(char) || !showStartStopCharacters ? "" : new string(stopSymbol, 1);
            // The data comes from GetDataForChecksum, not from data, so what is drawn matches what
            // GetCheckSymbol weighs. For "1234" this gives start, 'ð', '\x0c', '"', the check
            // symbol, then stop.
            return start + 'ð' + this.GetDataToEncode(this.GetDataForChecksum()) + this.GetCheckSymbol() + stop;
        }

        /// <summary>
        /// The mod 103 check symbol of the pairs of GetDataForChecksum and of FNC1 ahead of them
        /// when the barcode has it.
        /// </summary>
        private char GetCheckSymbol()
        {
            // The sum starts from the start symbol's weight and then adds each symbol's
            // weight times its 1-based position. With the table values above, "1234" gives 105
            // + 12*1 + 34*2 = 185, and 185 % 103 = 82; FNC1 ahead of it adds 102*1 and moves
            // the pairs one place on.
            OptionsEditor code128ModuleSet = colorID[startSymbol];
            // The sum starts from the start symbol's value, 105, which counts with weight 1.
            int sum = code128ModuleSet.SymbolValue;
            int first = 1;
            // FNC1 takes position 1 with value 102, so the data pairs start at weight 2 instead of
            // 1.
            if (this.StartsWithFnc1)
            {
                sum += colorID['ð'].SymbolValue;
                first = 2;
            }

            string dataLocal = GetDataForChecksum();
            // Odd-length data gets the same prefix that GetDataToEncode adds, so both methods see
            // identical pairs; the two padding steps must stay in step or the check symbol will
            // not match the drawn data.
            if ((dataLocal.Length % 2) == 1)
            {
                dataLocal = XmlFileSite.SaveToolbox(145876) + dataLocal;
            }

            for (int i = 0; i < dataLocal.Length; i += 2)
            {
                string dataPair = dataLocal.Substring(i, 2);
                // int.Parse throws a FormatException when a pair is not numeric.
                int symbolValue = int.Parse(dataPair);
                // The pair's number is cast to a char to reach the table entry keyed the same way
                // Initialize stores it.
                code128ModuleSet = colorID[(char)symbolValue];
                // When the table gives null for a value, that pair adds nothing to the sum.
                if (code128ModuleSet != null)
                    sum += code128ModuleSet.SymbolValue * ((i / 2) + first);
            }

            // The residue 0..102 is always a valid symbol value.
            sum %= 103;

            // Maps the residue back to a table character for drawing, e.g. 82 for "1234" without
            // FNC1.
            return GetSymbolByValue(sum);
        }

        /// <summary>
        /// Hook for the digits that are both encoded and checked when StartsWithFnc1 is set; this
        /// class returns the data unchanged.
        /// </summary>
        protected internal virtual string GetDataForChecksum()
        {
            return data;
        }

        /// <summary>
        /// Gets data to encode. Code 128 set C uses double digit encoding: "21" is encoded as the single code 21.
        /// </summary>
        /// <param name="originalData">Original data.</param>
        /// <returns>Data to encode.</returns>
        protected override string GetDataToEncode(string originalData)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            string dataNode = originalData;
            // An odd digit count is padded at the front so every pair is complete; this must match
            // the padding in GetCheckSymbol.
            if ((originalData.Length % 2) == 1)
                dataNode = XmlFileSite.SaveToolbox(145876) + dataNode;

            for (int i = 0; i < dataNode.Length; i += 2)
            {
                string dataSequence = dataNode.Substring(i, 2);

                // Each pair becomes one character whose code is the pair's number: "07" gives
                // '\x7' and "99" gives 'c'.
                char c = (char)int.Parse(dataSequence);
                builder.Append(c);
            }

            // The result holds one character per pair, so five digits (padded to six) give three
            // characters.
            return builder.ToString();
        }
    }
}
