/*
 * Extends the Code 93 barcode so that it accepts every character from \x00 to \x7F. Initialize
 * builds a table that maps each of these characters to one base symbol or a two-symbol pair, then
 * makes the table's keys the allowed set. Before encoding, GetDataToEncode runs each input
 * character through this table and joins the results, so the base class only ever receives symbols
 * from the table's values. Because GetDataToEncode reads the table, Initialize must have run
 * before any data is encoded.
 */
using System.Collections.Generic;
using System.Text;

namespace Mivoza.Pdf.Graphics
{
    public class PdfCode93ExtendedBarcode : PdfCode93Barcode
    {
        /// <summary>
        /// Translation table from an input character to the base symbols that stand for it; it is
        /// filled only in Initialize and read only in GetDataToEncode.
        /// </summary>
        private Dictionary<char, char[]> wrapperHandle;

        public PdfCode93ExtendedBarcode() : base()
        {
        }

        public PdfCode93ExtendedBarcode(string data) : base(data)
        {
        }

        /// <summary>
        /// base.Initialize must run first; this override then replaces the allowed-symbol set the
        /// base assigned with the characters of the translation table.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // A new dictionary is built on each call, so running Initialize again rebuilds the
            // table from scratch instead of adding to an old one.
            wrapperHandle = new Dictionary<char, char[]>();

            // \x00 is paired with 'ü', not 'û': only \x01 to \x1A use 'û', followed by 'A' to 'Z'
            // in order, so \x05 gives 'û','E'.
            wrapperHandle['\x00'] = new char[] { 'ü', 'U' };
            wrapperHandle['\x01'] = new char[] { 'û', 'A' };
            wrapperHandle['\x02'] = new char[] { 'û', 'B' };
            wrapperHandle['\x03'] = new char[] { 'û', 'C' };
            wrapperHandle['\x04'] = new char[] { 'û', 'D' };
            wrapperHandle['\x05'] = new char[] { 'û', 'E' };
            wrapperHandle['\x06'] = new char[] { 'û', 'F' };
            wrapperHandle['\x07'] = new char[] { 'û', 'G' };
            wrapperHandle['\x08'] = new char[] { 'û', 'H' };
            wrapperHandle['\x09'] = new char[] { 'û', 'I' };
            wrapperHandle['\x0A'] = new char[] { 'û', 'J' };
            wrapperHandle['\x0B'] = new char[] { 'û', 'K' };
            wrapperHandle['\x0C'] = new char[] { 'û', 'L' };
            wrapperHandle['\x0D'] = new char[] { 'û', 'M' };
            wrapperHandle['\x0E'] = new char[] { 'û', 'N' };
            wrapperHandle['\x0F'] = new char[] { 'û', 'O' };
            wrapperHandle['\x10'] = new char[] { 'û', 'P' };
            wrapperHandle['\x11'] = new char[] { 'û', 'Q' };
            wrapperHandle['\x12'] = new char[] { 'û', 'R' };
            wrapperHandle['\x13'] = new char[] { 'û', 'S' };
            wrapperHandle['\x14'] = new char[] { 'û', 'T' };
            wrapperHandle['\x15'] = new char[] { 'û', 'U' };
            wrapperHandle['\x16'] = new char[] { 'û', 'V' };
            wrapperHandle['\x17'] = new char[] { 'û', 'W' };
            wrapperHandle['\x18'] = new char[] { 'û', 'X' };
            wrapperHandle['\x19'] = new char[] { 'û', 'Y' };
            wrapperHandle['\x1A'] = new char[] { 'û', 'Z' };
            // \x1B to \x1F continue with 'ü' and the letters 'A' to 'E'.
            wrapperHandle['\x1B'] = new char[] { 'ü', 'A' };
            wrapperHandle['\x1C'] = new char[] { 'ü', 'B' };
            wrapperHandle['\x1D'] = new char[] { 'ü', 'C' };
            wrapperHandle['\x1E'] = new char[] { 'ü', 'D' };
            wrapperHandle['\x1F'] = new char[] { 'ü', 'E' };
            // The space is the only character below '0' that maps to a single symbol, itself.
            wrapperHandle['\x20'] = new char[] { ' ' };
            // '!' to '/' map to 'ý' with 'A' to 'O' in order, so '%' gives 'ý','E'.
            wrapperHandle['!'] = new char[] { 'ý', 'A' };
            wrapperHandle['"'] = new char[] { 'ý', 'B' };
            wrapperHandle['#'] = new char[] { 'ý', 'C' };
            wrapperHandle['$'] = new char[] { 'ý', 'D' };
            wrapperHandle['%'] = new char[] { 'ý', 'E' };
            wrapperHandle['&'] = new char[] { 'ý', 'F' };
            wrapperHandle['\''] = new char[] { 'ý', 'G' };
            wrapperHandle['('] = new char[] { 'ý', 'H' };
            wrapperHandle[')'] = new char[] { 'ý', 'I' };
            wrapperHandle['*'] = new char[] { 'ý', 'J' };
            wrapperHandle['+'] = new char[] { 'ý', 'K' };
            wrapperHandle[','] = new char[] { 'ý', 'L' };
            wrapperHandle['-'] = new char[] { 'ý', 'M' };
            wrapperHandle['.'] = new char[] { 'ý', 'N' };
            wrapperHandle['/'] = new char[] { 'ý', 'O' };
            // Digits pass through unchanged as a single symbol.
            wrapperHandle['0'] = new char[] { '0' };
            wrapperHandle['1'] = new char[] { '1' };
            wrapperHandle['2'] = new char[] { '2' };
            wrapperHandle['3'] = new char[] { '3' };
            wrapperHandle['4'] = new char[] { '4' };
            wrapperHandle['5'] = new char[] { '5' };
            wrapperHandle['6'] = new char[] { '6' };
            wrapperHandle['7'] = new char[] { '7' };
            wrapperHandle['8'] = new char[] { '8' };
            wrapperHandle['9'] = new char[] { '9' };
            // ':' does not follow the letter run from '/' and gets 'ý','Z'.
            wrapperHandle[':'] = new char[] { 'ý', 'Z' };
            // ';' to '?' use 'ü' with 'F' to 'J', and '@' then jumps to 'ü','V'.
            wrapperHandle[';'] = new char[] { 'ü', 'F' };
            wrapperHandle['<'] = new char[] { 'ü', 'G' };
            wrapperHandle['='] = new char[] { 'ü', 'H' };
            wrapperHandle['>'] = new char[] { 'ü', 'I' };
            wrapperHandle['?'] = new char[] { 'ü', 'J' };
            wrapperHandle['@'] = new char[] { 'ü', 'V' };
            // Capital letters pass through unchanged.
            wrapperHandle['A'] = new char[] { 'A' };
            wrapperHandle['B'] = new char[] { 'B' };
            wrapperHandle['C'] = new char[] { 'C' };
            wrapperHandle['D'] = new char[] { 'D' };
            wrapperHandle['E'] = new char[] { 'E' };
            wrapperHandle['F'] = new char[] { 'F' };
            wrapperHandle['G'] = new char[] { 'G' };
            wrapperHandle['H'] = new char[] { 'H' };
            wrapperHandle['I'] = new char[] { 'I' };
            wrapperHandle['J'] = new char[] { 'J' };
            wrapperHandle['K'] = new char[] { 'K' };
            wrapperHandle['L'] = new char[] { 'L' };
            wrapperHandle['M'] = new char[] { 'M' };
            wrapperHandle['N'] = new char[] { 'N' };
            wrapperHandle['O'] = new char[] { 'O' };
            wrapperHandle['P'] = new char[] { 'P' };
            wrapperHandle['Q'] = new char[] { 'Q' };
            wrapperHandle['R'] = new char[] { 'R' };
            wrapperHandle['S'] = new char[] { 'S' };
            wrapperHandle['T'] = new char[] { 'T' };
            wrapperHandle['U'] = new char[] { 'U' };
            wrapperHandle['V'] = new char[] { 'V' };
            wrapperHandle['W'] = new char[] { 'W' };
            wrapperHandle['X'] = new char[] { 'X' };
            wrapperHandle['Y'] = new char[] { 'Y' };
            wrapperHandle['Z'] = new char[] { 'Z' };
            // '[' to '_' use 'ü' with 'K' to 'O', and '`' gets 'ü','W'.
            wrapperHandle['['] = new char[] { 'ü', 'K' };
            wrapperHandle['\\'] = new char[] { 'ü', 'L' };
            wrapperHandle[']'] = new char[] { 'ü', 'M' };
            wrapperHandle['^'] = new char[] { 'ü', 'N' };
            wrapperHandle['_'] = new char[] { 'ü', 'O' };
            wrapperHandle['`'] = new char[] { 'ü', 'W' };
            // Each lowercase letter becomes 'þ' followed by its capital, so 'q' gives 'þ','Q'.
            wrapperHandle['a'] = new char[] { 'þ', 'A' };
            wrapperHandle['b'] = new char[] { 'þ', 'B' };
            wrapperHandle['c'] = new char[] { 'þ', 'C' };
            wrapperHandle['d'] = new char[] { 'þ', 'D' };
            wrapperHandle['e'] = new char[] { 'þ', 'E' };
            wrapperHandle['f'] = new char[] { 'þ', 'F' };
            wrapperHandle['g'] = new char[] { 'þ', 'G' };
            wrapperHandle['h'] = new char[] { 'þ', 'H' };
            wrapperHandle['i'] = new char[] { 'þ', 'I' };
            wrapperHandle['j'] = new char[] { 'þ', 'J' };
            wrapperHandle['k'] = new char[] { 'þ', 'K' };
            wrapperHandle['l'] = new char[] { 'þ', 'L' };
            wrapperHandle['m'] = new char[] { 'þ', 'M' };
            wrapperHandle['n'] = new char[] { 'þ', 'N' };
            wrapperHandle['o'] = new char[] { 'þ', 'O' };
            wrapperHandle['p'] = new char[] { 'þ', 'P' };
            wrapperHandle['q'] = new char[] { 'þ', 'Q' };
            wrapperHandle['r'] = new char[] { 'þ', 'R' };
            wrapperHandle['s'] = new char[] { 'þ', 'S' };
            wrapperHandle['t'] = new char[] { 'þ', 'T' };
            wrapperHandle['u'] = new char[] { 'þ', 'U' };
            wrapperHandle['v'] = new char[] { 'þ', 'V' };
            wrapperHandle['w'] = new char[] { 'þ', 'W' };
            wrapperHandle['x'] = new char[] { 'þ', 'X' };
            wrapperHandle['y'] = new char[] { 'þ', 'Y' };
            wrapperHandle['z'] = new char[] { 'þ', 'Z' };
            // '{' to \x7F use 'ü' with 'P' to 'T', which completes all 128 keys from \x00 to \x7F.
            wrapperHandle['{'] = new char[] { 'ü', 'P' };
            wrapperHandle['|'] = new char[] { 'ü', 'Q' };
            wrapperHandle['}'] = new char[] { 'ü', 'R' };
            wrapperHandle['~'] = new char[] { 'ü', 'S' };
            wrapperHandle['\x7F'] = new char[] { 'ü', 'T' };

            // Every character the table translates is allowed.
            allowedSymbols = new string(new List<char>(wrapperHandle.Keys).ToArray());
        }

        /// <summary>
        /// Builds the data the base class encodes by swapping each character of originalData for
        /// its table entry, keeping the input order.
        /// </summary>
        protected override string GetDataToEncode(string originalData)
        {
            StringBuilder result = new StringBuilder();

            // An empty input gives an empty string.
            foreach (char originalChar in originalData)
            {
                // Dictionary's indexer throws KeyNotFoundException for any character without an
                // entry, such as one above \x7F.
                char[] newData = wrapperHandle[originalChar];

                if (newData != null)
                {
                    // A two-symbol entry adds two characters, so the output can be up to twice as
                    // long as the input: "a1" becomes "þA1".
                    for (int i = 0; i < newData.Length; i++)
                    {
                        result.Append(newData[i]);
                    }
                }
            }

            // Worked example: "A b" gives 'A', then ' ', then 'þ','B', which is "A þB".
            return result.ToString();
        }
    }
}
