/*
 * Supplies the Code 128 set A symbol table and makes the base checksum path treat the data as
 * plain set A characters. Initialize first lets the base class set the stop key, gap and checksum
 * flags, then replaces the start key and allowed characters and fills `encodings` with one entry
 * per key: the character, its check value and its pattern array. GetDataToEncode returns the data
 * unchanged and isMixedBarcode is false, so the base GetCheckSumSymbols weights each raw
 * character's value by its position and turns the result back into a key with GetSymbolByValue.
 * The mixed encoder in the base class also builds a fresh instance of this class on each call and
 * copies start, stop, switch and data entries out of its table.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Keys the table by the character itself for control and printable data, and by accented
    /// characters for the special symbols, so every set A symbol fits in one char-keyed table.
    /// </summary>
    public class PdfCode128ABarcode : PdfCode128Barcode
    {
        /// <summary>
        /// Same key as the 'ô' the mixed encoder inserts before a single character taken from the
        /// other of sets A and B; its table entry below has value 98.
        /// </summary>
        internal const char firstLine = 'ô';
        /// <summary>
        /// Same key as the 'ü' the mixed encoder appends when a run of four or more digits moves it
        /// into set C; its table entry below has value 99.
        /// </summary>
        internal const char firstId = 'ü';
        /// <summary>
        /// Same key as the 'û' the mixed encoder appends when it moves into set B; its table entry
        /// below has value 100.
        /// </summary>
        internal const char previousLock = 'û';

        /// <summary>
        /// The name of this code set; the mixed encoder tracks the current set by it.
        /// </summary>
        internal const string CodeName = "A";

        /// <summary>
        /// The base constructor sets quiet zones of 10 and turns mixed mode on; turning it off here
        /// makes GetCheckSumSymbols map the check value with GetSymbolByValue instead of adding
        /// logLength.
        /// </summary>
        public PdfCode128ABarcode() : base()
        {
            isMixedBarcode = false;
        }

        /// <summary>
        /// The base data constructor runs the parameterless base constructor and assigns Data
        /// before this body runs, so whatever the Data setter does happens while isMixedBarcode is
        /// still true.
        /// </summary>
        public PdfCode128ABarcode(string data) : base(data) 
        {
            isMixedBarcode = false;
        }

        /// <summary>
        /// base.Initialize has to run first: it sets allowedSymbols to the full supported set, and
        /// the assignment below narrows it to set A; in the other order the base value would win.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // 'ù' carries value 103, which GetCheckSumSymbols adds with weight 1 before any data;
            // the mixed encoder copies this key and entry as its set A start.
            startSymbol = 'ù';
            // disableChars returns this string, so it decides which characters the mixed encoder
            // treats as encodable in set A.
            allowedSymbols = PdfBarcode128SupportedSymbols.CodeAAllowedSymbols;

            // Control characters U+0000 to U+001F take values 64 to 95, one higher per line; the
            // mixed encoder also copies the '\0' entry when it encodes empty data.
            encodings['\0'] = new Pdf1DBarcodeSymbol('\0', 64, new byte[]{1,1,1,4,2,2});
            encodings['\u0001'] = new Pdf1DBarcodeSymbol('\u0001', 65, new byte[] { 1, 2, 1, 1, 2, 4 });
            encodings['\u0002'] = new Pdf1DBarcodeSymbol('\u0002', 66, new byte[] { 1, 2, 1, 4, 2, 1 });
            encodings['\u0003'] = new Pdf1DBarcodeSymbol('\u0003', 67, new byte[] { 1, 4, 1, 1, 2, 2 });
            encodings['\u0004'] = new Pdf1DBarcodeSymbol('\u0004', 68, new byte[] { 1, 4, 1, 2, 2, 1 });
            encodings['\u0005'] = new Pdf1DBarcodeSymbol('\u0005', 69, new byte[] { 1, 1, 2, 2, 1, 4 });
            encodings['\u0006'] = new Pdf1DBarcodeSymbol('\u0006', 70, new byte[] { 1, 1, 2, 4, 1, 2 });
            encodings['\u0007'] = new Pdf1DBarcodeSymbol('\u0007', 71, new byte[] { 1, 2, 2, 1, 1, 4 });
            encodings['\u0008'] = new Pdf1DBarcodeSymbol('\u0008', 72, new byte[] { 1, 2, 2, 4, 1, 1 });
            encodings['\u0009'] = new Pdf1DBarcodeSymbol('\u0009', 73, new byte[] { 1, 4, 2, 1, 1, 2 });
            encodings['\u000A'] = new Pdf1DBarcodeSymbol('\u000A', 74, new byte[] { 1, 4, 2, 2, 1, 1 });
            encodings['\u000B'] = new Pdf1DBarcodeSymbol('\u000B', 75, new byte[] { 2, 4, 1, 2, 1, 1 });
            encodings['\u000C'] = new Pdf1DBarcodeSymbol('\u000C', 76, new byte[] { 2, 2, 1, 1, 1, 4 });
            encodings['\u000D'] = new Pdf1DBarcodeSymbol('\u000D', 77, new byte[] { 4, 1, 3, 1, 1, 1 });
            encodings['\u000E'] = new Pdf1DBarcodeSymbol('\u000E', 78, new byte[] { 2, 4, 1, 1, 1, 2 });
            encodings['\u000F'] = new Pdf1DBarcodeSymbol('\u000F', 79, new byte[] { 1, 3, 4, 1, 1, 1 });
            encodings['\u0010'] = new Pdf1DBarcodeSymbol('\u0010', 80, new byte[] { 1, 1, 1, 2, 4, 2 });
            encodings['\u0011'] = new Pdf1DBarcodeSymbol('\u0011', 81, new byte[] { 1, 2, 1, 1, 4, 2 });
            encodings['\u0012'] = new Pdf1DBarcodeSymbol('\u0012', 82, new byte[] { 1, 2, 1, 2, 4, 1 });
            encodings['\u0013'] = new Pdf1DBarcodeSymbol('\u0013', 83, new byte[] { 1, 1, 4, 2, 1, 2 });
            encodings['\u0014'] = new Pdf1DBarcodeSymbol('\u0014', 84, new byte[] { 1, 2, 4, 1, 1, 2 });
            encodings['\u0015'] = new Pdf1DBarcodeSymbol('\u0015', 85, new byte[] { 1, 2, 4, 2, 1, 1 });
            encodings['\u0016'] = new Pdf1DBarcodeSymbol('\u0016', 86, new byte[] { 4, 1, 1, 2, 1, 2 });
            encodings['\u0017'] = new Pdf1DBarcodeSymbol('\u0017', 87, new byte[] { 4, 2, 1, 1, 1, 2 });
            encodings['\u0018'] = new Pdf1DBarcodeSymbol('\u0018', 88, new byte[] { 4, 2, 1, 2, 1, 1 });
            encodings['\u0019'] = new Pdf1DBarcodeSymbol('\u0019', 89, new byte[] { 2, 1, 2, 1, 4, 1 });
            encodings['\u001A'] = new Pdf1DBarcodeSymbol('\u001A', 90, new byte[] { 2, 1, 4, 1, 2, 1 });
            encodings['\u001B'] = new Pdf1DBarcodeSymbol('\u001B', 91, new byte[] { 4, 1, 2, 1, 2, 1 });
            encodings['\u001C'] = new Pdf1DBarcodeSymbol('\u001C', 92, new byte[] { 1, 1, 1, 1, 4, 3 });
            encodings['\u001D'] = new Pdf1DBarcodeSymbol('\u001D', 93, new byte[] { 1, 1, 1, 3, 4, 1 });
            encodings['\u001E'] = new Pdf1DBarcodeSymbol('\u001E', 94, new byte[] { 1, 3, 1, 1, 4, 1 });
            encodings['\u001F'] = new Pdf1DBarcodeSymbol('\u001F', 95, new byte[] { 1, 1, 4, 1, 1, 3 });
            // Printable characters from space to '_' take values 0 to 63 in character order, so
            // 'A' is 33 and 'B' is 34: for data "AB" the checksum is 103 + 33×1 + 34×2 = 204, and
            // 204 mod 103 = 101.
            encodings[' '] = new Pdf1DBarcodeSymbol(' ', 0, new byte[] { 2, 1, 2, 2, 2, 2 });
            encodings['!'] = new Pdf1DBarcodeSymbol('!', 1, new byte[] { 2, 2, 2, 1, 2, 2 });
            encodings['"'] = new Pdf1DBarcodeSymbol('"', 2, new byte[] { 2, 2, 2, 2, 2, 1 });
            encodings['#'] = new Pdf1DBarcodeSymbol('#', 3, new byte[] { 1, 2, 1, 2, 2, 3 });
            encodings['$'] = new Pdf1DBarcodeSymbol('$', 4, new byte[] { 1, 2, 1, 3, 2, 2 });
            encodings['%'] = new Pdf1DBarcodeSymbol('%', 5, new byte[] { 1, 3, 1, 2, 2, 2 });
            encodings['&'] = new Pdf1DBarcodeSymbol('&', 6, new byte[] { 1, 2, 2, 2, 1, 3 });
            encodings['\''] = new Pdf1DBarcodeSymbol('\'', 7, new byte[] { 1, 2, 2, 3, 1, 2 });
            encodings['('] = new Pdf1DBarcodeSymbol('(', 8, new byte[] { 1, 3, 2, 2, 1, 2 });
            encodings[')'] = new Pdf1DBarcodeSymbol(')', 9, new byte[] { 2, 2, 1, 2, 1, 3 });
            encodings['*'] = new Pdf1DBarcodeSymbol('*', 10, new byte[] { 2, 2, 1, 3, 1, 2 });
            encodings['+'] = new Pdf1DBarcodeSymbol('+', 11, new byte[] { 2, 3, 1, 2, 1, 2 });
            encodings[','] = new Pdf1DBarcodeSymbol(',', 12, new byte[] { 1, 1, 2, 2, 3, 2 });
            encodings['-'] = new Pdf1DBarcodeSymbol('-', 13, new byte[] { 1, 2, 2, 1, 3, 2 });
            encodings['.'] = new Pdf1DBarcodeSymbol('.', 14, new byte[] { 1, 2, 2, 2, 3, 1 });
            encodings['/'] = new Pdf1DBarcodeSymbol('/', 15, new byte[] { 1, 1, 3, 2, 2, 2 });
            encodings['0'] = new Pdf1DBarcodeSymbol('0', 16, new byte[] { 1, 2, 3, 1, 2, 2 });
            encodings['1'] = new Pdf1DBarcodeSymbol('1', 17, new byte[] { 1, 2, 3, 2, 2, 1 });
            encodings['2'] = new Pdf1DBarcodeSymbol('2', 18, new byte[] { 2, 2, 3, 2, 1, 1 });
            encodings['3'] = new Pdf1DBarcodeSymbol('3', 19, new byte[] { 2, 2, 1, 1, 3, 2 });
            encodings['4'] = new Pdf1DBarcodeSymbol('4', 20, new byte[] { 2, 2, 1, 2, 3, 1 });
            encodings['5'] = new Pdf1DBarcodeSymbol('5', 21, new byte[] { 2, 1, 3, 2, 1, 2 });
            encodings['6'] = new Pdf1DBarcodeSymbol('6', 22, new byte[] { 2, 2, 3, 1, 1, 2 });
            encodings['7'] = new Pdf1DBarcodeSymbol('7', 23, new byte[] { 3, 1, 2, 1, 3, 1 });
            encodings['8'] = new Pdf1DBarcodeSymbol('8', 24, new byte[] { 3, 1, 1, 2, 2, 2 });
            encodings['9'] = new Pdf1DBarcodeSymbol('9', 25, new byte[] { 3, 2, 1, 1, 2, 2 });
            encodings[':'] = new Pdf1DBarcodeSymbol(':', 26, new byte[] { 3, 2, 1, 2, 2, 1 });
            encodings[';'] = new Pdf1DBarcodeSymbol(';', 27, new byte[] { 3, 1, 2, 2, 1, 2 });
            encodings['<'] = new Pdf1DBarcodeSymbol('<', 28, new byte[] { 3, 2, 2, 1, 1, 2 });
            encodings['='] = new Pdf1DBarcodeSymbol('=', 29, new byte[] { 3, 2, 2, 2, 1, 1 });
            encodings['>'] = new Pdf1DBarcodeSymbol('>', 30, new byte[] { 2, 1, 2, 1, 2, 3 });
            encodings['?'] = new Pdf1DBarcodeSymbol('?', 31, new byte[] { 2, 1, 2, 3, 2, 1 });
            encodings['@'] = new Pdf1DBarcodeSymbol('@', 32, new byte[] { 2, 3, 2, 1, 2, 1 });
            encodings['A'] = new Pdf1DBarcodeSymbol('A', 33, new byte[] { 1, 1, 1, 3, 2, 3 });
            encodings['B'] = new Pdf1DBarcodeSymbol('B', 34, new byte[] { 1, 3, 1, 1, 2, 3 });
            encodings['C'] = new Pdf1DBarcodeSymbol('C', 35, new byte[] { 1, 3, 1, 3, 2, 1 });
            encodings['D'] = new Pdf1DBarcodeSymbol('D', 36, new byte[] { 1, 1, 2, 3, 1, 3 });
            encodings['E'] = new Pdf1DBarcodeSymbol('E', 37, new byte[] { 1, 3, 2, 1, 1, 3 });
            encodings['F'] = new Pdf1DBarcodeSymbol('F', 38, new byte[] { 1, 3, 2, 3, 1, 1 });
            encodings['G'] = new Pdf1DBarcodeSymbol('G', 39, new byte[] { 2, 1, 1, 3, 1, 3 });
            encodings['H'] = new Pdf1DBarcodeSymbol('H', 40, new byte[] { 2, 3, 1, 1, 1, 3 });
            encodings['I'] = new Pdf1DBarcodeSymbol('I', 41, new byte[] { 2, 3, 1, 3, 1, 1 });
            encodings['J'] = new Pdf1DBarcodeSymbol('J', 42, new byte[] { 1, 1, 2, 1, 3, 3 });
            encodings['K'] = new Pdf1DBarcodeSymbol('K', 43, new byte[] { 1, 1, 2, 3, 3, 1 });
            encodings['L'] = new Pdf1DBarcodeSymbol('L', 44, new byte[] { 1, 3, 2, 1, 3, 1 });
            encodings['M'] = new Pdf1DBarcodeSymbol('M', 45, new byte[] { 1, 1, 3, 1, 2, 3 });
            encodings['N'] = new Pdf1DBarcodeSymbol('N', 46, new byte[] { 1, 1, 3, 3, 2, 1 });
            encodings['O'] = new Pdf1DBarcodeSymbol('O', 47, new byte[] { 1, 3, 3, 1, 2, 1 });
            encodings['P'] = new Pdf1DBarcodeSymbol('P', 48, new byte[] { 3, 1, 3, 1, 2, 1 });
            encodings['Q'] = new Pdf1DBarcodeSymbol('Q', 49, new byte[] { 2, 1, 1, 3, 3, 1 });
            encodings['R'] = new Pdf1DBarcodeSymbol('R', 50, new byte[] { 2, 3, 1, 1, 3, 1 });
            encodings['S'] = new Pdf1DBarcodeSymbol('S', 51, new byte[] { 2, 1, 3, 1, 1, 3 });
            encodings['T'] = new Pdf1DBarcodeSymbol('T', 52, new byte[] { 2, 1, 3, 3, 1, 1 });
            encodings['U'] = new Pdf1DBarcodeSymbol('U', 53, new byte[] { 2, 1, 3, 1, 3, 1 });
            encodings['V'] = new Pdf1DBarcodeSymbol('V', 54, new byte[] { 3, 1, 1, 1, 2, 3 });
            encodings['W'] = new Pdf1DBarcodeSymbol('W', 55, new byte[] { 3, 1, 1, 3, 2, 1 });
            encodings['X'] = new Pdf1DBarcodeSymbol('X', 56, new byte[] { 3, 3, 1, 1, 2, 1 });
            encodings['Y'] = new Pdf1DBarcodeSymbol('Y', 57, new byte[] { 3, 1, 2, 1, 1, 3 });
            encodings['Z'] = new Pdf1DBarcodeSymbol('Z', 58, new byte[] { 3, 1, 2, 3, 1, 1 });
            encodings['['] = new Pdf1DBarcodeSymbol('[', 59, new byte[] { 3, 3, 2, 1, 1, 1 });
            encodings['\\'] = new Pdf1DBarcodeSymbol('\\', 60, new byte[] { 3, 1, 4, 1, 1, 1 });
            encodings[']'] = new Pdf1DBarcodeSymbol(']', 61, new byte[] { 2, 2, 1, 4, 1, 1 });
            encodings['^'] = new Pdf1DBarcodeSymbol('^', 62, new byte[] { 4, 3, 1, 1, 1, 1 });
            encodings['_'] = new Pdf1DBarcodeSymbol('_', 63, new byte[] { 1, 1, 1, 2, 2, 4 });
            // Special keys with values 96 to 102, not in character order; after mod 103 a check
            // value in that range can only match one of these keys, as the 101 from "AB" does.
            encodings['ð'] = new Pdf1DBarcodeSymbol('ð', 102, new byte[] { 4, 1, 1, 1, 3, 1 });
            encodings['ñ'] = new Pdf1DBarcodeSymbol('ñ', 97, new byte[] { 4, 1, 1, 1, 1, 3 });
            encodings['ò'] = new Pdf1DBarcodeSymbol('ò', 96, new byte[] { 1, 1, 4, 3, 1, 1 });
            encodings['ó'] = new Pdf1DBarcodeSymbol('ó', 101, new byte[] { 3, 1, 1, 1, 4, 1 });
            // 'ô', 'ü' and 'û' are the keys the mixed encoder appends in set A for a one-character
            // shift, a switch to C and a switch to B, copying these entries.
            encodings['ô'] = new Pdf1DBarcodeSymbol('ô', 98, new byte[] { 4, 1, 1, 3, 1, 1 });
            encodings['ü'] = new Pdf1DBarcodeSymbol('ü', 99, new byte[] { 1, 1, 3, 1, 4, 1 });
            encodings['û'] = new Pdf1DBarcodeSymbol('û', 100, new byte[] { 1, 1, 4, 1, 3, 1 });
            // Start key set by Initialize; its value 103 lies outside the 0 to 102 range a check
            // value can take after mod 103.
            encodings['ù'] = new Pdf1DBarcodeSymbol('ù', 103, new byte[] { 2, 1, 1, 4, 1, 2 });
            // Stop key assigned by the base Initialize; value -1 never equals a check value, so
            // GetSymbolByValue cannot land on it through a valid value.
            encodings['ÿ'] = new Pdf1DBarcodeSymbol('ÿ', -1, new byte[]{ 2,3,3,1,1,1,2});           
        }

        /// <summary>
        /// Returning the data as is means the base checksum loop looks each raw character up in
        /// this table, skipping any without an entry, instead of running the mixed set-switching
        /// encoder.
        /// </summary>
        protected override string GetDataToEncode(string originalData)
        {
            return originalData;
        }
    }
}
