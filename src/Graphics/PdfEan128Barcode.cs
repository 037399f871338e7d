/*
 * Extends the Code 128 barcode so that every encoded symbol string carries an application
 * identifier after a leading 'ð' character. Initialize runs the base setup and then replaces the
 * start symbol, the allowed character set and the character table. GetBarcodeSymbols wraps the
 * output of GetDataToEncode with optional start and stop symbols and a checksum character.
 * GetBarcodeText builds the readable caption with the identifier in parentheses. Both output paths
 * read the identifier from a single field at call time, so it must be set through
 * ApplicationIdentifier before either runs.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfEan128Barcode:PdfCode128Barcode
    {
        /// <summary>
        /// Holds the application identifier. GetDataToEncode and GetBarcodeText both read it, and
        /// it may be null, in which case it adds no characters to either output.
        /// </summary>
        private string childContainer;

        /// <summary>
        /// The parameterless base constructor runs first, so the flag is cleared after any value
        /// the base sets there.
        /// </summary>
        public PdfEan128Barcode()
        {
            isMixedBarcode = false;
        }

        /// <summary>
        /// The data is passed to the base constructor first, and only then is isMixedBarcode
        /// cleared, so this class's false value replaces whatever the base constructor may have
        /// set.
        /// </summary>
        public PdfEan128Barcode(string data) : base(data)
        {
            isMixedBarcode = false;
        }

        /// <summary>
        /// This is a plain pass-through with no validation, so null, empty or non-numeric
        /// identifiers are stored exactly as given.
        /// </summary>
        public string ApplicationIdentifier { get { return childContainer; } set { childContainer = value; } }

        /// <summary>
        /// base.Initialize must run first so that the assignments below replace any start symbol,
        /// allowed set or table entries it sets for the same keys; reversing the order would let
        /// the base values win.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // 'ý' has value 104 in the table, the set B start.
            startSymbol = 'ý';
            // The set covers space through DEL in code order, followed by the special characters.
            // Characters not listed here are outside the set this barcode accepts.
            allowedSymbols = " !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~\x7fðñòóôõö÷øùúûüý";
            // Each entry pairs a key with a CodeMatchTable holding the same character, an integer
            // value and a byte array. From space through DEL the value equals the character code
            // minus 32, so 'A' (65) gets 65 − 32 = 33 and '~' (126) gets 94.
            colorID[' '] = new CodeMatchTable(' ', 0, new byte[] {2, 1, 2, 2, 2, 2});
            colorID['!'] = new CodeMatchTable('!', 1, new byte[] {2, 2, 2, 1, 2, 2});
            colorID['"'] = new CodeMatchTable('"', 2, new byte[] {2, 2, 2, 2, 2, 1});
            colorID['#'] = new CodeMatchTable('#', 3, new byte[] {1, 2, 1, 2, 2, 3});
            colorID['$'] = new CodeMatchTable('$', 4, new byte[] {1, 2, 1, 3, 2, 2});
            colorID['%'] = new CodeMatchTable('%', 5, new byte[] {1, 3, 1, 2, 2, 2});
            colorID['&'] = new CodeMatchTable('&', 6, new byte[] {1, 2, 2, 2, 1, 3});
            colorID['\''] = new CodeMatchTable('\'', 7, new byte[] {1, 2, 2, 3, 1, 2});
            colorID['('] = new CodeMatchTable('(', 8, new byte[] {1, 3, 2, 2, 1, 2});
            colorID[')'] = new CodeMatchTable(')', 9, new byte[] {2, 2, 1, 2, 1, 3});
            colorID['*'] = new CodeMatchTable('*', 10, new byte[] {2, 2, 1, 3, 1, 2});
            colorID['+'] = new CodeMatchTable('+', 11, new byte[] {2, 3, 1, 2, 1, 2});
            colorID[','] = new CodeMatchTable(',', 12, new byte[] {1, 1, 2, 2, 3, 2});
            colorID['-'] = new CodeMatchTable('-', 13, new byte[] {1, 2, 2, 1, 3, 2});
            colorID['.'] = new CodeMatchTable('.', 14, new byte[] {1, 2, 2, 2, 3, 1});
            colorID['/'] = new CodeMatchTable('/', 15, new byte[] {1, 1, 3, 2, 2, 2});
            colorID['0'] = new CodeMatchTable('0', 16, new byte[] {1, 2, 3, 1, 2, 2});
            colorID['1'] = new CodeMatchTable('1', 17, new byte[] {1, 2, 3, 2, 2, 1});
            colorID['2'] = new CodeMatchTable('2', 18, new byte[] {2, 2, 3, 2, 1, 1});
            colorID['3'] = new CodeMatchTable('3', 19, new byte[] {2, 2, 1, 1, 3, 2});
            colorID['4'] = new CodeMatchTable('4', 20, new byte[] {2, 2, 1, 2, 3, 1});
            colorID['5'] = new CodeMatchTable('5', 21, new byte[] {2, 1, 3, 2, 1, 2});
            colorID['6'] = new CodeMatchTable('6', 22, new byte[] {2, 2, 3, 1, 1, 2});
            colorID['7'] = new CodeMatchTable('7', 23, new byte[] {3, 1, 2, 1, 3, 1});
            colorID['8'] = new CodeMatchTable('8', 24, new byte[] {3, 1, 1, 2, 2, 2});
            colorID['9'] = new CodeMatchTable('9', 25, new byte[] {3, 2, 1, 1, 2, 2});
            colorID[':'] = new CodeMatchTable(':', 26, new byte[] {3, 2, 1, 2, 2, 1});
            colorID[';'] = new CodeMatchTable(';', 27, new byte[] {3, 1, 2, 2, 1, 2});
            colorID['<'] = new CodeMatchTable('<', 28, new byte[] {3, 2, 2, 1, 1, 2});
            colorID['='] = new CodeMatchTable('=', 29, new byte[] {3, 2, 2, 2, 1, 1});
            colorID['>'] = new CodeMatchTable('>', 30, new byte[] {2, 1, 2, 1, 2, 3});
            colorID['?'] = new CodeMatchTable('?', 31, new byte[] {2, 1, 2, 3, 2, 1});
            colorID['@'] = new CodeMatchTable('@', 32, new byte[] {2, 3, 2, 1, 2, 1});

            colorID['A'] = new CodeMatchTable('A', 33, new byte[] {1, 1, 1, 3, 2, 3});
            colorID['B'] = new CodeMatchTable('B', 34, new byte[] {1, 3, 1, 1, 2, 3});
            colorID['C'] = new CodeMatchTable('C', 35, new byte[] {1, 3, 1, 3, 2, 1});
            colorID['D'] = new CodeMatchTable('D', 36, new byte[] {1, 1, 2, 3, 1, 3});
            colorID['E'] = new CodeMatchTable('E', 37, new byte[] {1, 3, 2, 1, 1, 3});
            colorID['F'] = new CodeMatchTable('F', 38, new byte[] {1, 3, 2, 3, 1, 1});
            colorID['G'] = new CodeMatchTable('G', 39, new byte[] {2, 1, 1, 3, 1, 3});
            colorID['H'] = new CodeMatchTable('H', 40, new byte[] {2, 3, 1, 1, 1, 3});
            colorID['I'] = new CodeMatchTable('I', 41, new byte[] {2, 3, 1, 3, 1, 1});
            colorID['J'] = new CodeMatchTable('J', 42, new byte[] {1, 1, 2, 1, 3, 3});
            colorID['K'] = new CodeMatchTable('K', 43, new byte[] {1, 1, 2, 3, 3, 1});
            colorID['L'] = new CodeMatchTable('L', 44, new byte[] {1, 3, 2, 1, 3, 1});
            colorID['M'] = new CodeMatchTable('M', 45, new byte[] {1, 1, 3, 1, 2, 3});
            colorID['N'] = new CodeMatchTable('N', 46, new byte[] {1, 1, 3, 3, 2, 1});
            colorID['O'] = new CodeMatchTable('O', 47, new byte[] {1, 3, 3, 1, 2, 1});
            colorID['P'] = new CodeMatchTable('P', 48, new byte[] {3, 1, 3, 1, 2, 1});
            colorID['Q'] = new CodeMatchTable('Q', 49, new byte[] {2, 1, 1, 3, 3, 1});
            colorID['R'] = new CodeMatchTable('R', 50, new byte[] {2, 3, 1, 1, 3, 1});
            colorID['S'] = new CodeMatchTable('S', 51, new byte[] {2, 1, 3, 1, 1, 3});
            colorID['T'] = new CodeMatchTable('T', 52, new byte[] {2, 1, 3, 3, 1, 1});
            colorID['U'] = new CodeMatchTable('U', 53, new byte[] {2, 1, 3, 1, 3, 1});
            colorID['V'] = new CodeMatchTable('V', 54, new byte[] {3, 1, 1, 1, 2, 3});
            colorID['W'] = new CodeMatchTable('W', 55, new byte[] {3, 1, 1, 3, 2, 1});
            colorID['X'] = new CodeMatchTable('X', 56, new byte[] {3, 3, 1, 1, 2, 1});
            colorID['Y'] = new CodeMatchTable('Y', 57, new byte[] {3, 1, 2, 1, 1, 3});
            colorID['Z'] = new CodeMatchTable('Z', 58, new byte[] {3, 1, 2, 3, 1, 1});
            colorID['['] = new CodeMatchTable('[', 59, new byte[] {3, 3, 2, 1, 1, 1});
            colorID['\\'] = new CodeMatchTable('\\', 60, new byte[] {3, 1, 4, 1, 1, 1});
            colorID[']'] = new CodeMatchTable(']', 61, new byte[] {2, 2, 1, 4, 1, 1});
            colorID['^'] = new CodeMatchTable('^', 62, new byte[] {4, 3, 1, 1, 1, 1});
            colorID['_'] = new CodeMatchTable('_', 63, new byte[] {1, 1, 1, 2, 2, 4});
            colorID['`'] = new CodeMatchTable('`', 64, new byte[] {1, 1, 1, 4, 2, 2});
            colorID['a'] = new CodeMatchTable('a', 65, new byte[] {1, 2, 1, 1, 2, 4});
            colorID['b'] = new CodeMatchTable('b', 66, new byte[] {1, 2, 1, 4, 2, 1});
            colorID['c'] = new CodeMatchTable('c', 67, new byte[] {1, 4, 1, 1, 2, 2});
            colorID['d'] = new CodeMatchTable('d', 68, new byte[] {1, 4, 1, 2, 2, 1});
            colorID['e'] = new CodeMatchTable('e', 69, new byte[] {1, 1, 2, 2, 1, 4});
            colorID['f'] = new CodeMatchTable('f', 70, new byte[] {1, 1, 2, 4, 1, 2});
            colorID['g'] = new CodeMatchTable('g', 71, new byte[] {1, 2, 2, 1, 1, 4});
            colorID['h'] = new CodeMatchTable('h', 72, new byte[] {1, 2, 2, 4, 1, 1});
            colorID['i'] = new CodeMatchTable('i', 73, new byte[] {1, 4, 2, 1, 1, 2});
            colorID['j'] = new CodeMatchTable('j', 74, new byte[] {1, 4, 2, 2, 1, 1});
            colorID['k'] = new CodeMatchTable('k', 75, new byte[] {2, 4, 1, 2, 1, 1});
            colorID['l'] = new CodeMatchTable('l', 76, new byte[] {2, 2, 1, 1, 1, 4});
            colorID['m'] = new CodeMatchTable('m', 77, new byte[] {4, 1, 3, 1, 1, 1});
            colorID['n'] = new CodeMatchTable('n', 78, new byte[] {2, 4, 1, 1, 1, 2});
            colorID['o'] = new CodeMatchTable('o', 79, new byte[] {1, 3, 4, 1, 1, 1});
            colorID['p'] = new CodeMatchTable('p', 80, new byte[] {1, 1, 1, 2, 4, 2});
            colorID['q'] = new CodeMatchTable('q', 81, new byte[] {1, 2, 1, 1, 4, 2});
            colorID['r'] = new CodeMatchTable('r', 82, new byte[] {1, 2, 1, 2, 4, 1});
            colorID['s'] = new CodeMatchTable('s', 83, new byte[] {1, 1, 4, 2, 1, 2});
            colorID['t'] = new CodeMatchTable('t', 84, new byte[] {1, 2, 4, 1, 1, 2});
            colorID['u'] = new CodeMatchTable('u', 85, new byte[] {1, 2, 4, 2, 1, 1});
            colorID['v'] = new CodeMatchTable('v', 86, new byte[] {4, 1, 1, 2, 1, 2});
            colorID['w'] = new CodeMatchTable('w', 87, new byte[] {4, 2, 1, 1, 1, 2});
            colorID['x'] = new CodeMatchTable('x', 88, new byte[] {4, 2, 1, 2, 1, 1});
            colorID['y'] = new CodeMatchTable('y', 89, new byte[] {2, 1, 2, 1, 4, 1});
            colorID['z'] = new CodeMatchTable('z', 90, new byte[] {2, 1, 4, 1, 2, 1});
            colorID['{'] = new CodeMatchTable('{', 91, new byte[] {4, 1, 2, 1, 2, 1});
            colorID['|'] = new CodeMatchTable('|', 92, new byte[] {1, 1, 1, 1, 4, 3});
            colorID['}'] = new CodeMatchTable('}', 93, new byte[] {1, 1, 1, 3, 4, 1});
            colorID['~'] = new CodeMatchTable('~', 94, new byte[] {1, 3, 1, 1, 4, 1});
            colorID['\x7f'] = new CodeMatchTable('\x7f', 95, new byte[] {1, 1, 4, 1, 1, 3});

            // The special characters do not follow code order: 'ð' is 102, 'ñ' is 97, 'ò' is 96
            // and so on. For this reason their values must be read from each entry, not computed
            // from the character code.
            colorID['ð'] = new CodeMatchTable('ð', 102, new byte[] {4, 1, 1, 1, 3, 1});
            colorID['ñ'] = new CodeMatchTable('ñ', 97, new byte[] {4, 1, 1, 1, 1, 3});
            colorID['ò'] = new CodeMatchTable('ò', 96, new byte[] {1, 1, 4, 3, 1, 1});
            colorID['ó'] = new CodeMatchTable('ó', 100, new byte[] {1, 1, 4, 1, 3, 1});
            colorID['ô'] = new CodeMatchTable('ô', 98, new byte[] {4, 1, 1, 3, 1, 1});
            colorID['õ'] = new CodeMatchTable('õ', 99, new byte[] {1, 1, 3, 1, 4, 1});
            colorID['ö'] = new CodeMatchTable('ö', 101, new byte[] {3, 1, 1, 1, 4, 1});
            colorID['ý'] = new CodeMatchTable('ý', 104, new byte[] {2, 1, 1, 2, 1, 4});
            // 'ÿ' differs from every other entry set here: its value is -1 and its array has seven
            // elements instead of six. It also does not appear in allowedSymbols.
            colorID['ÿ'] = new CodeMatchTable('ÿ', -1, new byte[] {2, 3, 3, 1, 1, 1, 2});
        }

        protected override string GetDataToEncode(string originalData)
        {
            // FNC1 ('ð', value 102) is prepended so every encoded payload begins with it ahead of
            // the identifier, as in the other GS1 barcodes. A null childContainer contributes
            // nothing, because string.Concat treats null as empty. With identifier "01" and data
            // "123", the result is "ð01123".
            return string.Concat("ð", childContainer, originalData);
        }

        /// <summary>
        /// Builds the caption rather than the encoded string. Neither 'ð' nor the start or stop
        /// symbols appear in it.
        /// </summary>
        protected override string GetBarcodeText()
        {
            string checkSumText = "";
            // The checksum character is added only when showCheckSum is true and
            // GetCheckSumSymbols returns a non-null array. Otherwise the caption ends with the
            // data.
            if (showCheckSum)
            {
                char[] checkSumSymbols = GetCheckSumSymbols();
                if (checkSumSymbols != null)
                {
                    // Only the first element of the returned array is used, as a one-character
                    // string.
                    checkSumText = new string(checkSumSymbols[0], 1);
                }
            }
            // With identifier "01", data "123" and checksum character 'X', the result is
            // "(01)123X". A null identifier still yields the parentheses, "()123", because string
            // concatenation treats null as empty.
            return "(" + childContainer + ")" + data + checkSumText;
        }

        /// <summary>
        /// Assembles the full string of characters to draw, which is then looked up character by
        /// character in the table built by Initialize.
        /// </summary>
        protected override string GetBarcodeSymbols()
        {
            // A symbol is emitted only when it is not '\0' and showStartStopCharacters is true.
            // Either condition failing gives an empty string, so the start symbol 'ý' can be
            // omitted.
            string startSymbolText = startSymbol != '\0' && showStartStopCharacters ? new string(startSymbol, 1) : "";
            string stopSymbolText = stopSymbol != '\0' && showStartStopCharacters ? new string(stopSymbol, 1) : "";

            // The checksum is appended here whatever showCheckSum says. That flag affects only the
            // caption in GetBarcodeText, not the drawn symbols.
            char[] checkSumArray = GetCheckSumSymbols();
            string checkSumText = new string(checkSumArray[0], 1);

            // The checksum character is appended to the data before GetDataToEncode runs, so the
            // final order is start symbol, FNC1, identifier, data, checksum, stop symbol. The FNC1
            // from GetDataToEncode is emitted even when showStartStopCharacters is false.
            return startSymbolText + GetDataToEncode(data + checkSumText) + stopSymbolText;
        }
    }
}
