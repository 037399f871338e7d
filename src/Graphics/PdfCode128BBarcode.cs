/*
 * Builds the character table for one Code 128 code set: the printable ASCII range from space
 * through DEL, plus a few extra characters, each mapped to a symbol value and a width array.
 * Initialize first lets the base class fill its collections. It then overwrites the start symbol,
 * the allowed-character string and the colorID entries with this set's values. Both constructors
 * set isMixedBarcode to false, and GetDataToEncode passes input through unchanged, so the data
 * reaches encoding exactly as supplied.
 */
using System;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents the Code 128 barcode with code set B.
    /// </summary>
    public class PdfCode128BBarcode : PdfCode128Barcode
    {
        /// <summary>
        /// Characters outside allowedSymbols that still get entries in the colorID table built by
        /// Initialize. They are internal constants, so other code in the assembly can refer to them
        /// by name instead of repeating the literal characters.
        /// </summary>
        internal const Char firstLine = 'ô';
        internal const Char firstId = 'ü';
        internal const Char nodeToken = 'ú';

        /// <summary>
        /// The name of this code set; the mixed encoder tracks the current set by it.
        /// </summary>
        internal const string CodeName = "B";

        /// <summary>
        /// Initializes a new instance of the PdfCode128BBarcode class.
        /// </summary>
        public PdfCode128BBarcode()
        {
            // The flag is set in both constructors so an instance reports itself as non-mixed
            // whichever constructor created it.
            this.isMixedBarcode = false;
        }

        /// <summary>
        /// Initializes a new instance of the PdfCode128BBarcode class with specified data.
        /// </summary>
        /// <param name="data">The data to create barcode for.</param>
        public PdfCode128BBarcode(String data)
            : base(data)
        {
            // The data string goes to the base constructor unchanged, and nothing here checks it
            // against allowedSymbols. This body runs after base(data) has finished, so this
            // assignment is the final value of isMixedBarcode, whatever the base constructor
            // stored.
            this.isMixedBarcode = false;
        }

        /// <summary>
        /// Fills the internal collections with Code 128 barcode properties.
        /// </summary>
        protected override void Initialize()
        {
            // The base call must come first so that every assignment below lands after it. Those
            // assignments then win over anything the base stores in the same fields or under the
            // same table keys.
            base.Initialize();
            // The start symbol is assigned before the table is built because the start entry near
            // the end of Initialize uses this field as its key. Moving this line below that entry
            // would key the entry on whatever value the field held before.
            this.startSymbol = 'ý';
            // The string holds exactly 96 characters, the consecutive codes 32 (space) through 127
            // (DEL) in ascending order. None of the extra characters added to colorID further down
            // appear in it, so they are not part of the allowed set even though they have table
            // entries.
            this.allowedSymbols = new string(new char[] {   ' ', '!', '"', '#', '$', '%', '&', '\'', '(', ')', '*', '+', 
                                         ',', '-', '.', '/', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 
                                         ':', ';', '<', '=', '>', '?', '@', 'A', 'B', 'C', 'D', 'E', 'F', 'G',
                                         'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U',
                                         'V', 'W', 'X', 'Y', 'Z', '[', '\\', ']', '^', '_', '`', 'a', 'b', 'c',
                                         'd', 'e', 'f', 'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o', 'p', 'q',
                                         'r', 's', 't', 'u', 'v', 'w', 'x', 'y', 'z', '{', '|', '}', '~', '\u007F' });

            this.colorID[' '] = new PdfCode128BarcodePattern(' ', 0, new byte[] { 2, 1, 2, 2, 2, 2 });
            this.colorID['!'] = new PdfCode128BarcodePattern('!', 1, new byte[] { 2, 2, 2, 1, 2, 2 });
            this.colorID['\"'] = new PdfCode128BarcodePattern('\"', 2, new byte[] { 2, 2, 2, 2, 2, 1 });
            this.colorID['#'] = new PdfCode128BarcodePattern('#', 3, new byte[] { 1, 2, 1, 2, 2, 3 });
            this.colorID['$'] = new PdfCode128BarcodePattern('$', 4, new byte[] { 1, 2, 1, 3, 2, 2 });
            this.colorID['%'] = new PdfCode128BarcodePattern('%', 5, new byte[] { 1, 3, 1, 2, 2, 2 });
            this.colorID['&'] = new PdfCode128BarcodePattern('&', 6, new byte[] { 1, 2, 2, 2, 1, 3 });
            this.colorID['\''] = new PdfCode128BarcodePattern('\'', 7, new byte[] { 1, 2, 2, 3, 1, 2 });
            this.colorID['('] = new PdfCode128BarcodePattern('(', 8, new byte[] { 1, 3, 2, 2, 1, 2 });
            this.colorID[')'] = new PdfCode128BarcodePattern(')', 9, new byte[] { 2, 2, 1, 2, 1, 3 });
            this.colorID['*'] = new PdfCode128BarcodePattern('*', 10, new byte[] { 2, 2, 1, 3, 1, 2 });
            this.colorID['+'] = new PdfCode128BarcodePattern('+', 11, new byte[] { 2, 3, 1, 2, 1, 2 });
            this.colorID[','] = new PdfCode128BarcodePattern(',', 12, new byte[] { 1, 1, 2, 2, 3, 2 });
            this.colorID['-'] = new PdfCode128BarcodePattern('-', 13, new byte[] { 1, 2, 2, 1, 3, 2 });
            this.colorID['.'] = new PdfCode128BarcodePattern('.', 14, new byte[] { 1, 2, 2, 2, 3, 1 });
            this.colorID['/'] = new PdfCode128BarcodePattern('/', 15, new byte[] { 1, 1, 3, 2, 2, 2 });
            this.colorID['0'] = new PdfCode128BarcodePattern('0', 16, new byte[] { 1, 2, 3, 1, 2, 2 });
            this.colorID['1'] = new PdfCode128BarcodePattern('1', 17, new byte[] { 1, 2, 3, 2, 2, 1 });
            this.colorID['2'] = new PdfCode128BarcodePattern('2', 18, new byte[] { 2, 2, 3, 2, 1, 1 });
            this.colorID['3'] = new PdfCode128BarcodePattern('3', 19, new byte[] { 2, 2, 1, 1, 3, 2 });
            this.colorID['4'] = new PdfCode128BarcodePattern('4', 20, new byte[] { 2, 2, 1, 2, 3, 1 });
            this.colorID['5'] = new PdfCode128BarcodePattern('5', 21, new byte[] { 2, 1, 3, 2, 1, 2 });
            this.colorID['6'] = new PdfCode128BarcodePattern('6', 22, new byte[] { 2, 2, 3, 1, 1, 2 });
            this.colorID['7'] = new PdfCode128BarcodePattern('7', 23, new byte[] { 3, 1, 2, 1, 3, 1 });
            this.colorID['8'] = new PdfCode128BarcodePattern('8', 24, new byte[] { 3, 1, 1, 2, 2, 2 });
            this.colorID['9'] = new PdfCode128BarcodePattern('9', 25, new byte[] { 3, 2, 1, 1, 2, 2 });
            this.colorID[':'] = new PdfCode128BarcodePattern(':', 26, new byte[] { 3, 2, 1, 2, 2, 1 });
            this.colorID[';'] = new PdfCode128BarcodePattern(';', 27, new byte[] { 3, 1, 2, 2, 1, 2 });
            this.colorID['<'] = new PdfCode128BarcodePattern('<', 28, new byte[] { 3, 2, 2, 1, 1, 2 });
            this.colorID['='] = new PdfCode128BarcodePattern('=', 29, new byte[] { 3, 2, 2, 2, 1, 1 });
            this.colorID['>'] = new PdfCode128BarcodePattern('>', 30, new byte[] { 2, 1, 2, 1, 2, 3 });
            this.colorID['?'] = new PdfCode128BarcodePattern('?', 31, new byte[] { 2, 1, 2, 3, 2, 1 });
            this.colorID['@'] = new PdfCode128BarcodePattern('@', 32, new byte[] { 2, 3, 2, 1, 2, 1 });
            this.colorID['A'] = new PdfCode128BarcodePattern('A', 33, new byte[] { 1, 1, 1, 3, 2, 3 });
            this.colorID['B'] = new PdfCode128BarcodePattern('B', 34, new byte[] { 1, 3, 1, 1, 2, 3 });
            this.colorID['C'] = new PdfCode128BarcodePattern('C', 35, new byte[] { 1, 3, 1, 3, 2, 1 });
            this.colorID['D'] = new PdfCode128BarcodePattern('D', 36, new byte[] { 1, 1, 2, 3, 1, 3 });
            this.colorID['E'] = new PdfCode128BarcodePattern('E', 37, new byte[] { 1, 3, 2, 1, 1, 3 });
            this.colorID['F'] = new PdfCode128BarcodePattern('F', 38, new byte[] { 1, 3, 2, 3, 1, 1 });
            this.colorID['G'] = new PdfCode128BarcodePattern('G', 39, new byte[] { 2, 1, 1, 3, 1, 3 });
            this.colorID['H'] = new PdfCode128BarcodePattern('H', 40, new byte[] { 2, 3, 1, 1, 1, 3 });
            this.colorID['I'] = new PdfCode128BarcodePattern('I', 41, new byte[] { 2, 3, 1, 3, 1, 1 });
            this.colorID['J'] = new PdfCode128BarcodePattern('J', 42, new byte[] { 1, 1, 2, 1, 3, 3 });
            this.colorID['K'] = new PdfCode128BarcodePattern('K', 43, new byte[] { 1, 1, 2, 3, 3, 1 });
            this.colorID['L'] = new PdfCode128BarcodePattern('L', 44, new byte[] { 1, 3, 2, 1, 3, 1 });
            this.colorID['M'] = new PdfCode128BarcodePattern('M', 45, new byte[] { 1, 1, 3, 1, 2, 3 });
            this.colorID['N'] = new PdfCode128BarcodePattern('N', 46, new byte[] { 1, 1, 3, 3, 2, 1 });
            this.colorID['O'] = new PdfCode128BarcodePattern('O', 47, new byte[] { 1, 3, 3, 1, 2, 1 });
            this.colorID['P'] = new PdfCode128BarcodePattern('P', 48, new byte[] { 3, 1, 3, 1, 2, 1 });
            this.colorID['Q'] = new PdfCode128BarcodePattern('Q', 49, new byte[] { 2, 1, 1, 3, 3, 1 });
            this.colorID['R'] = new PdfCode128BarcodePattern('R', 50, new byte[] { 2, 3, 1, 1, 3, 1 });
            this.colorID['S'] = new PdfCode128BarcodePattern('S', 51, new byte[] { 2, 1, 3, 1, 1, 3 });
            this.colorID['T'] = new PdfCode128BarcodePattern('T', 52, new byte[] { 2, 1, 3, 3, 1, 1 });
            this.colorID['U'] = new PdfCode128BarcodePattern('U', 53, new byte[] { 2, 1, 3, 1, 3, 1 });
            this.colorID['V'] = new PdfCode128BarcodePattern('V', 54, new byte[] { 3, 1, 1, 1, 2, 3 });
            this.colorID['W'] = new PdfCode128BarcodePattern('W', 55, new byte[] { 3, 1, 1, 3, 2, 1 });
            this.colorID['X'] = new PdfCode128BarcodePattern('X', 56, new byte[] { 3, 3, 1, 1, 2, 1 });
            this.colorID['Y'] = new PdfCode128BarcodePattern('Y', 57, new byte[] { 3, 1, 2, 1, 1, 3 });
            this.colorID['Z'] = new PdfCode128BarcodePattern('Z', 58, new byte[] { 3, 1, 2, 3, 1, 1 });
            this.colorID['['] = new PdfCode128BarcodePattern('[', 59, new byte[] { 3, 3, 2, 1, 1, 1 });
            this.colorID['\\'] = new PdfCode128BarcodePattern('\\', 60, new byte[] { 3, 1, 4, 1, 1, 1 });
            this.colorID[']'] = new PdfCode128BarcodePattern(']', 61, new byte[] { 2, 2, 1, 4, 1, 1 });
            this.colorID['^'] = new PdfCode128BarcodePattern('^', 62, new byte[] { 4, 3, 1, 1, 1, 1 });
            this.colorID['_'] = new PdfCode128BarcodePattern('_', 63, new byte[] { 1, 1, 1, 2, 2, 4 });
            this.colorID['`'] = new PdfCode128BarcodePattern('`', 64, new byte[] { 1, 1, 1, 4, 2, 2 });
            this.colorID['a'] = new PdfCode128BarcodePattern('a', 65, new byte[] { 1, 2, 1, 1, 2, 4 });
            this.colorID['b'] = new PdfCode128BarcodePattern('b', 66, new byte[] { 1, 2, 1, 4, 2, 1 });
            this.colorID['c'] = new PdfCode128BarcodePattern('c', 67, new byte[] { 1, 4, 1, 1, 2, 2 });
            this.colorID['d'] = new PdfCode128BarcodePattern('d', 68, new byte[] { 1, 4, 1, 2, 2, 1 });
            this.colorID['e'] = new PdfCode128BarcodePattern('e', 69, new byte[] { 1, 1, 2, 2, 1, 4 });
            this.colorID['f'] = new PdfCode128BarcodePattern('f', 70, new byte[] { 1, 1, 2, 4, 1, 2 });
            this.colorID['g'] = new PdfCode128BarcodePattern('g', 71, new byte[] { 1, 2, 2, 1, 1, 4 });
            this.colorID['h'] = new PdfCode128BarcodePattern('h', 72, new byte[] { 1, 2, 2, 4, 1, 1 });
            this.colorID['i'] = new PdfCode128BarcodePattern('i', 73, new byte[] { 1, 4, 2, 1, 1, 2 });
            this.colorID['j'] = new PdfCode128BarcodePattern('j', 74, new byte[] { 1, 4, 2, 2, 1, 1 });
            this.colorID['k'] = new PdfCode128BarcodePattern('k', 75, new byte[] { 2, 4, 1, 2, 1, 1 });
            this.colorID['l'] = new PdfCode128BarcodePattern('l', 76, new byte[] { 2, 2, 1, 1, 1, 4 });
            this.colorID['m'] = new PdfCode128BarcodePattern('m', 77, new byte[] { 4, 1, 3, 1, 1, 1 });
            this.colorID['n'] = new PdfCode128BarcodePattern('n', 78, new byte[] { 2, 4, 1, 1, 1, 2 });
            this.colorID['o'] = new PdfCode128BarcodePattern('o', 79, new byte[] { 1, 3, 4, 1, 1, 1 });
            this.colorID['p'] = new PdfCode128BarcodePattern('p', 80, new byte[] { 1, 1, 1, 2, 4, 2 });
            this.colorID['q'] = new PdfCode128BarcodePattern('q', 81, new byte[] { 1, 2, 1, 1, 4, 2 });
            this.colorID['r'] = new PdfCode128BarcodePattern('r', 82, new byte[] { 1, 2, 1, 2, 4, 1 });
            this.colorID['s'] = new PdfCode128BarcodePattern('s', 83, new byte[] { 1, 1, 4, 2, 1, 2 });
            this.colorID['t'] = new PdfCode128BarcodePattern('t', 84, new byte[] { 1, 2, 4, 1, 1, 2 });
            this.colorID['u'] = new PdfCode128BarcodePattern('u', 85, new byte[] { 1, 2, 4, 2, 1, 1 });
            this.colorID['v'] = new PdfCode128BarcodePattern('v', 86, new byte[] { 4, 1, 1, 2, 1, 2 });
            this.colorID['w'] = new PdfCode128BarcodePattern('w', 87, new byte[] { 4, 2, 1, 1, 1, 2 });
            this.colorID['x'] = new PdfCode128BarcodePattern('x', 88, new byte[] { 4, 2, 1, 2, 1, 1 });
            this.colorID['y'] = new PdfCode128BarcodePattern('y', 89, new byte[] { 2, 1, 2, 1, 4, 1 });
            this.colorID['z'] = new PdfCode128BarcodePattern('z', 90, new byte[] { 2, 1, 4, 1, 2, 1 });
            this.colorID['{'] = new PdfCode128BarcodePattern('{', 91, new byte[] { 4, 1, 2, 1, 2, 1 });
            this.colorID['|'] = new PdfCode128BarcodePattern('|', 92, new byte[] { 1, 1, 1, 1, 4, 3 });
            this.colorID['}'] = new PdfCode128BarcodePattern('}', 93, new byte[] { 1, 1, 1, 3, 4, 1 });
            this.colorID['~'] = new PdfCode128BarcodePattern('~', 94, new byte[] { 1, 3, 1, 1, 4, 1 });
            this.colorID['\u007F'] = new PdfCode128BarcodePattern('\u007F', 95, new byte[] { 1, 1, 4, 1, 1, 3 });
            // From here on, the keys lie outside allowedSymbols, and their values do not follow
            // character order. 'ð' gets 102 while the next key 'ñ' gets 97, then 'ò' gets 96 and
            // 'ó' gets 100. The code-minus-32 rule above does not apply, so each value has to be
            // read from its own entry.
            this.colorID['ð'] = new PdfCode128BarcodePattern('ð', 102, new byte[] { 4, 1, 1, 1, 3, 1 });
            this.colorID['ñ'] = new PdfCode128BarcodePattern('ñ', 97, new byte[] { 4, 1, 1, 1, 1, 3 });
            this.colorID['ò'] = new PdfCode128BarcodePattern('ò', 96, new byte[] { 1, 1, 4, 3, 1, 1 });
            this.colorID['ó'] = new PdfCode128BarcodePattern('ó', 100, new byte[] { 1, 1, 4, 1, 3, 1 });
            // The three constants declared at the top of the class key these entries, with values
            // 98, 99 and 101 respectively. Changing one of the constants moves its entry to a
            // different key and changes the character other code must use to reach it.
            this.colorID[firstLine] = new PdfCode128BarcodePattern(firstLine, 98, new byte[] { 4, 1, 1, 3, 1, 1 });
            this.colorID[firstId] = new PdfCode128BarcodePattern(firstId, 99, new byte[] { 1, 1, 3, 1, 4, 1 });
            this.colorID[nodeToken] = new PdfCode128BarcodePattern(nodeToken, 101, new byte[] { 3, 1, 1, 1, 4, 1 });
            // This entry is keyed by the startSymbol field assigned at the top of Initialize and
            // carries value 104, the highest non-negative value in the table.
            this.colorID[this.startSymbol] = new PdfCode128BarcodePattern(this.startSymbol, 104, new byte[] { 2, 1, 1, 2, 1, 4 });
            // This is the only entry with a negative value (-1) and the only width array with
            // seven elements instead of six. Code that walks these arrays cannot assume every
            // pattern has a length of six.
            this.colorID['ÿ'] = new PdfCode128BarcodePattern('ÿ', -1, new byte[] { 2, 3, 3, 1, 1, 1, 2 });
        }

        /// <summary>
        /// Returns data that needs to be encoded after all transformations are done.
        /// </summary>
        /// <param name="originalData">The data before encoding transformation is applied.</param>
        /// <returns>Data that needs to be encoded.</returns>
        protected override String GetDataToEncode(String originalData)
        {
            // No transformation is applied, so the input is returned as the same reference. A null
            // input comes back as null, and no filtering against allowedSymbols happens at this
            // step.
            return originalData;
        }
    }
}
