/*
 * Translates 7-bit ASCII text into a string built only from the characters a plain Code 39 symbol
 * can carry, as a subclass of PdfCode39Barcode. Initialize first lets the base class set itself
 * up. It then fills a per-instance lookup table that maps each of the 128 codes to a one- or
 * two-character replacement, and narrows the allowed symbol set to those 128 keys. GetDataToEncode
 * later walks the input and concatenates the replacements, so it depends on Initialize having run
 * first.
 */
using System.Collections.Generic;
using System.Linq;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Implements Code 3 of 9 Extended barcode.
    /// </summary>
    public class PdfCode39ExtendedBarcode : PdfCode39Barcode
    {
        #region construction ======================================

        /// <summary>
        /// Initializes a new instance of the PdfCode39ExtendedBarcode class.
        /// </summary>
        public PdfCode39ExtendedBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PdfCode39ExtendedBarcode class.
        /// </summary>
        /// <param name="data">Barcode data</param>
        public PdfCode39ExtendedBarcode(string data)
            : base(data)
        {
        }

        #endregion

        #region private fields ======================

        /// <summary>
        /// Keyed by every char from code 0 through 127; each value is the ordered sequence of one
        /// or two characters written in place of that key. It stays null until Initialize runs, so
        /// GetDataToEncode must not be reached before then.
        /// </summary>
        private Dictionary<char, char[]> wrapperHandle;
        #endregion

        #region protected methods ======================

        /// <summary>
        /// Extends the base setup with the translation table; the allowed-symbol set derived at the
        /// end depends on every entry below being present first.
        /// </summary>
        protected override void Initialize()
        {
            // Runs before anything else here so the base class finishes its own setup before this
            // class adds the table.
            base.Initialize();
            // A fresh dictionary replaces any earlier one, so each call to Initialize starts from
            // exactly these 128 entries with no leftovers or duplicates.
            this.wrapperHandle = new Dictionary<char, char[]>();
            // Codes 0 to 31 are control characters, and each maps to a two-character pair; code 0
            // uses '%' with 'U', while codes 1 to 26 use '$' followed by 'A' through 'Z' in order,
            // so code 1 gives "$A" and code 26 gives "$Z".
            this.wrapperHandle[(char)((byte)0)] = new char[] { '%', 'U' };
            this.wrapperHandle[(char)((byte)1)] = new char[] { '$', 'A' };
            this.wrapperHandle[(char)((byte)2)] = new char[] { '$', 'B' };
            this.wrapperHandle[(char)((byte)3)] = new char[] { '$', 'C' };
            this.wrapperHandle[(char)((byte)4)] = new char[] { '$', 'D' };
            this.wrapperHandle[(char)((byte)5)] = new char[] { '$', 'E' };
            this.wrapperHandle[(char)((byte)6)] = new char[] { '$', 'F' };
            this.wrapperHandle[(char)((byte)7)] = new char[] { '$', 'G' };
            this.wrapperHandle[(char)((byte)8)] = new char[] { '$', 'H' };
            this.wrapperHandle[(char)((byte)9)] = new char[] { '$', 'I' };
            this.wrapperHandle[(char)((byte)10)] = new char[] { '$', 'J' };
            this.wrapperHandle[(char)((byte)11)] = new char[] { '$', 'K' };
            this.wrapperHandle[(char)((byte)12)] = new char[] { '$', 'L' };
            this.wrapperHandle[(char)((byte)13)] = new char[] { '$', 'M' };
            this.wrapperHandle[(char)((byte)14)] = new char[] { '$', 'N' };
            this.wrapperHandle[(char)((byte)15)] = new char[] { '$', 'O' };
            this.wrapperHandle[(char)((byte)16)] = new char[] { '$', 'P' };
            this.wrapperHandle[(char)((byte)17)] = new char[] { '$', 'Q' };
            this.wrapperHandle[(char)((byte)18)] = new char[] { '$', 'R' };
            this.wrapperHandle[(char)((byte)19)] = new char[] { '$', 'S' };
            this.wrapperHandle[(char)((byte)20)] = new char[] { '$', 'T' };
            this.wrapperHandle[(char)((byte)21)] = new char[] { '$', 'U' };
            this.wrapperHandle[(char)((byte)22)] = new char[] { '$', 'V' };
            this.wrapperHandle[(char)((byte)23)] = new char[] { '$', 'W' };
            this.wrapperHandle[(char)((byte)24)] = new char[] { '$', 'X' };
            this.wrapperHandle[(char)((byte)25)] = new char[] { '$', 'Y' };
            this.wrapperHandle[(char)((byte)26)] = new char[] { '$', 'Z' };
            // Codes 27 to 31 continue with '%' followed by 'A' through 'E', so code 27 gives "%A".
            this.wrapperHandle[(char)((byte)27)] = new char[] { '%', 'A' };
            this.wrapperHandle[(char)((byte)28)] = new char[] { '%', 'B' };
            this.wrapperHandle[(char)((byte)29)] = new char[] { '%', 'C' };
            this.wrapperHandle[(char)((byte)30)] = new char[] { '%', 'D' };
            this.wrapperHandle[(char)((byte)31)] = new char[] { '%', 'E' };
            // Space maps to itself as a single character, while punctuation codes 33 to 47 become
            // '/' plus 'A' through 'O'; for example code 37 gives "/E".
            this.wrapperHandle[(char)((byte)32)] = new char[] { ' ' };
            this.wrapperHandle[(char)((byte)33)] = new char[] { '/', 'A' };
            this.wrapperHandle[(char)((byte)34)] = new char[] { '/', 'B' };
            this.wrapperHandle[(char)((byte)35)] = new char[] { '/', 'C' };
            this.wrapperHandle[(char)((byte)36)] = new char[] { '/', 'D' };
            this.wrapperHandle[(char)((byte)37)] = new char[] { '/', 'E' };
            this.wrapperHandle[(char)((byte)38)] = new char[] { '/', 'F' };
            this.wrapperHandle[(char)((byte)39)] = new char[] { '/', 'G' };
            this.wrapperHandle[(char)((byte)40)] = new char[] { '/', 'H' };
            this.wrapperHandle[(char)((byte)41)] = new char[] { '/', 'I' };
            this.wrapperHandle[(char)((byte)42)] = new char[] { '/', 'J' };
            this.wrapperHandle[(char)((byte)43)] = new char[] { '/', 'K' };
            this.wrapperHandle[(char)((byte)44)] = new char[] { '/', 'L' };
            this.wrapperHandle[(char)((byte)45)] = new char[] { '/', 'M' };
            this.wrapperHandle[(char)((byte)46)] = new char[] { '/', 'N' };
            this.wrapperHandle[(char)((byte)47)] = new char[] { '/', 'O' };
            // Digits 48 to 57 pass through unchanged as single characters.
            this.wrapperHandle[(char)((byte)48)] = new char[] { '0' };
            this.wrapperHandle[(char)((byte)49)] = new char[] { '1' };
            this.wrapperHandle[(char)((byte)50)] = new char[] { '2' };
            this.wrapperHandle[(char)((byte)51)] = new char[] { '3' };
            this.wrapperHandle[(char)((byte)52)] = new char[] { '4' };
            this.wrapperHandle[(char)((byte)53)] = new char[] { '5' };
            this.wrapperHandle[(char)((byte)54)] = new char[] { '6' };
            this.wrapperHandle[(char)((byte)55)] = new char[] { '7' };
            this.wrapperHandle[(char)((byte)56)] = new char[] { '8' };
            this.wrapperHandle[(char)((byte)57)] = new char[] { '9' };
            // Code 58 continues the '/' prefix but jumps to 'Z'; codes 59 to 63 then take '%' with
            // 'F' through 'J', and code 64 becomes "%V".
            this.wrapperHandle[(char)((byte)58)] = new char[] { '/', 'Z' };
            this.wrapperHandle[(char)((byte)59)] = new char[] { '%', 'F' };
            this.wrapperHandle[(char)((byte)60)] = new char[] { '%', 'G' };
            this.wrapperHandle[(char)((byte)61)] = new char[] { '%', 'H' };
            this.wrapperHandle[(char)((byte)62)] = new char[] { '%', 'I' };
            this.wrapperHandle[(char)((byte)63)] = new char[] { '%', 'J' };
            this.wrapperHandle[(char)((byte)64)] = new char[] { '%', 'V' };
            // Uppercase letters 65 to 90 map to themselves, so plain uppercase text comes out
            // identical to its input.
            this.wrapperHandle[(char)((byte)65)] = new char[] { 'A' };
            this.wrapperHandle[(char)((byte)66)] = new char[] { 'B' };
            this.wrapperHandle[(char)((byte)67)] = new char[] { 'C' };
            this.wrapperHandle[(char)((byte)68)] = new char[] { 'D' };
            this.wrapperHandle[(char)((byte)69)] = new char[] { 'E' };
            this.wrapperHandle[(char)((byte)70)] = new char[] { 'F' };
            this.wrapperHandle[(char)((byte)71)] = new char[] { 'G' };
            this.wrapperHandle[(char)((byte)72)] = new char[] { 'H' };
            this.wrapperHandle[(char)((byte)73)] = new char[] { 'I' };
            this.wrapperHandle[(char)((byte)74)] = new char[] { 'J' };
            this.wrapperHandle[(char)((byte)75)] = new char[] { 'K' };
            this.wrapperHandle[(char)((byte)76)] = new char[] { 'L' };
            this.wrapperHandle[(char)((byte)77)] = new char[] { 'M' };
            this.wrapperHandle[(char)((byte)78)] = new char[] { 'N' };
            this.wrapperHandle[(char)((byte)79)] = new char[] { 'O' };
            this.wrapperHandle[(char)((byte)80)] = new char[] { 'P' };
            this.wrapperHandle[(char)((byte)81)] = new char[] { 'Q' };
            this.wrapperHandle[(char)((byte)82)] = new char[] { 'R' };
            this.wrapperHandle[(char)((byte)83)] = new char[] { 'S' };
            this.wrapperHandle[(char)((byte)84)] = new char[] { 'T' };
            this.wrapperHandle[(char)((byte)85)] = new char[] { 'U' };
            this.wrapperHandle[(char)((byte)86)] = new char[] { 'V' };
            this.wrapperHandle[(char)((byte)87)] = new char[] { 'W' };
            this.wrapperHandle[(char)((byte)88)] = new char[] { 'X' };
            this.wrapperHandle[(char)((byte)89)] = new char[] { 'Y' };
            this.wrapperHandle[(char)((byte)90)] = new char[] { 'Z' };
            // Codes 91 to 95 return to '%' with 'K' through 'O', and code 96 becomes "%W".
            this.wrapperHandle[(char)((byte)91)] = new char[] { '%', 'K' };
            this.wrapperHandle[(char)((byte)92)] = new char[] { '%', 'L' };
            this.wrapperHandle[(char)((byte)93)] = new char[] { '%', 'M' };
            this.wrapperHandle[(char)((byte)94)] = new char[] { '%', 'N' };
            this.wrapperHandle[(char)((byte)95)] = new char[] { '%', 'O' };
            this.wrapperHandle[(char)((byte)96)] = new char[] { '%', 'W' };
            // Lowercase letters 97 to 122 become '+' plus the matching uppercase letter, so 'a'
            // (97) gives "+A" and 'z' (122) gives "+Z".
            this.wrapperHandle[(char)((byte)97)] = new char[] { '+', 'A' };
            this.wrapperHandle[(char)((byte)98)] = new char[] { '+', 'B' };
            this.wrapperHandle[(char)((byte)99)] = new char[] { '+', 'C' };
            this.wrapperHandle[(char)((byte)100)] = new char[] { '+', 'D' };
            this.wrapperHandle[(char)((byte)101)] = new char[] { '+', 'E' };
            this.wrapperHandle[(char)((byte)102)] = new char[] { '+', 'F' };
            this.wrapperHandle[(char)((byte)103)] = new char[] { '+', 'G' };
            this.wrapperHandle[(char)((byte)104)] = new char[] { '+', 'H' };
            this.wrapperHandle[(char)((byte)105)] = new char[] { '+', 'I' };
            this.wrapperHandle[(char)((byte)106)] = new char[] { '+', 'J' };
            this.wrapperHandle[(char)((byte)107)] = new char[] { '+', 'K' };
            this.wrapperHandle[(char)((byte)108)] = new char[] { '+', 'L' };
            this.wrapperHandle[(char)((byte)109)] = new char[] { '+', 'M' };
            this.wrapperHandle[(char)((byte)110)] = new char[] { '+', 'N' };
            this.wrapperHandle[(char)((byte)111)] = new char[] { '+', 'O' };
            this.wrapperHandle[(char)((byte)112)] = new char[] { '+', 'P' };
            this.wrapperHandle[(char)((byte)113)] = new char[] { '+', 'Q' };
            this.wrapperHandle[(char)((byte)114)] = new char[] { '+', 'R' };
            this.wrapperHandle[(char)((byte)115)] = new char[] { '+', 'S' };
            this.wrapperHandle[(char)((byte)116)] = new char[] { '+', 'T' };
            this.wrapperHandle[(char)((byte)117)] = new char[] { '+', 'U' };
            this.wrapperHandle[(char)((byte)118)] = new char[] { '+', 'V' };
            this.wrapperHandle[(char)((byte)119)] = new char[] { '+', 'W' };
            this.wrapperHandle[(char)((byte)120)] = new char[] { '+', 'X' };
            this.wrapperHandle[(char)((byte)121)] = new char[] { '+', 'Y' };
            this.wrapperHandle[(char)((byte)122)] = new char[] { '+', 'Z' };
            // Codes 123 to 127 close the table with '%' plus 'P' through 'T'; no code above 127
            // gets an entry.
            this.wrapperHandle[(char)((byte)123)] = new char[] { '%', 'P' };
            this.wrapperHandle[(char)((byte)124)] = new char[] { '%', 'Q' };
            this.wrapperHandle[(char)((byte)125)] = new char[] { '%', 'R' };
            this.wrapperHandle[(char)((byte)126)] = new char[] { '%', 'S' };
            this.wrapperHandle[(char)((byte)127)] = new char[] { '%', 'T' };
            // Replaces the base set with every ASCII character the table translates. This runs
            // after base.Initialize so that this assignment is the one that stays.
            this.allowedSymbols = new string(this.wrapperHandle.Keys.ToArray());
        }

        /// <summary>
        /// Expands each input character into its table entry, in input order, and returns the
        /// concatenation. Tracing "a1": 'a' yields "+A" and '1' yields "1", giving "+A1", three
        /// output characters from two input characters. An empty input skips the loop and returns
        /// an empty string.
        /// </summary>
        protected override string GetDataToEncode(string originalData)
        {
            // Collects the output; its final length ranges from the input length up to twice that,
            // since every entry holds one or two characters.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // Walks the input strictly left to right, so the expanded pairs appear in the same
            // order as the characters they replace.
            for (int charCounter = 0; charCounter < originalData.Length; ++charCounter)
            {
                // The Dictionary indexer throws KeyNotFoundException for any character absent from
                // the table, such as one with a code above 127, so such input stops encoding here
                // instead of being dropped.
                char[] wrapperData = this.wrapperHandle[originalData[charCounter]];
                if (wrapperData != null)
                {
                    // Copies the one or two characters in stored order, so a prefix such as '$' or
                    // '+' always comes before its letter.
                    for (int dataIndex = 0; dataIndex < wrapperData.Length; ++dataIndex)
                    {
                        stringBuilder.Append(wrapperData[dataIndex]);
                    }
                }
            }

            // The result holds only characters that appear as table values: uppercase letters,
            // digits, space, and the four prefix symbols '$', '%', '/' and '+'.
            return stringBuilder.ToString();
        }
        #endregion
    }
}
