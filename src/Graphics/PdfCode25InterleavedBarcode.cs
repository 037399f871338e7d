/*
 * Sets up a barcode whose numeric data is encoded two digits at a time, with start and stop marks
 * around it. Initialize fills the inherited fields, including the colorID table, which maps the
 * character values 0 to 99 and the start (254) and stop (255) characters to width patterns.
 * GetBarcodeSymbols joins the data with any checksum characters from GetCheckSumSymbols and hands
 * the result to GetDataToEncode. GetDataToEncode pads the digits to an even count and turns each
 * two-digit pair into one character. It then wraps the encoded pairs in the start and stop
 * characters when those are to be shown. The characters GetDataToEncode produces are the same keys
 * Initialize registers in colorID, so the two must keep the same 0 to 99 numbering.
 */
namespace Mivoza.Pdf.Graphics
{
    using System;
    using Mivoza.Pdf.Pcl;

    /// <summary>
    /// Specifies format of Code25 Interleaved  barcode.
    /// </summary>
    public class PdfCode25InterleavedBarcode : PdfCode25Barcode
    {
        /// <summary>
        /// Initializes a new instance of the PdfCode25InterleavedBarcode class.
        /// </summary>
        public PdfCode25InterleavedBarcode()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PdfCode25InterleavedBarcode class.
        /// </summary>
        public PdfCode25InterleavedBarcode(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Initializes barcode.
        /// </summary>
        protected override void Initialize()
        {
            //Do not change the order of calls in this method.

            //'Code25Interleaved barcode characters. 
            startSymbol = (char)254;                                  //'Start Char.
            // Start (254) and stop (255) lie outside 0 to 99, the range used for digit-pair keys
            // below, so they cannot collide with any pair in colorID. Keep them outside
            // that range if they change.
            stopSymbol = (char)255;                                   //'Stop Char.

            // Only the ten decimal digits are listed, which is what the pair parsing in
            // GetDataToEncode is built for. The start and stop characters are not in this string;
            // GetBarcodeSymbols adds them separately rather than taking them from the data.
            allowedSymbols = "0123456789";

            //'Code25Interleaved barcode properties.
            intercharacterGapSize = 0;
            // These two values, like the start and stop symbols above, are inherited fields that
            // this override assigns. Every pattern array in the table below holds only the values
            // 1 and 2.
            wideToNarrowRatio = 3; // '3:1.

            // Entries 0 to 99 cover every value a two-digit pair can parse to, from "00" giving 0
            // to "99" giving 99, so each pair GetDataToEncode emits has an entry here. Each line
            // passes the key value twice, as the character and as the second argument, and every
            // array in this block has ten elements. A gap or a wrong key in this run would leave
            // some digit pair without a pattern.
            colorID[(char)0] = new BarcodeSymbolPattern((char)0, 0, new byte[] { 1, 1, 1, 1, 2, 2, 2, 2, 1, 1 });
            colorID[(char)1] = new BarcodeSymbolPattern((char)1, 1, new byte[] { 1, 2, 1, 1, 2, 1, 2, 1, 1, 2 });
            colorID[(char)2] = new BarcodeSymbolPattern((char)2, 2, new byte[] { 1, 1, 1, 2, 2, 1, 2, 1, 1, 2 });
            colorID[(char)3] = new BarcodeSymbolPattern((char)3, 3, new byte[] { 1, 2, 1, 2, 2, 1, 2, 1, 1, 1 });
            colorID[(char)4] = new BarcodeSymbolPattern((char)4, 4, new byte[] { 1, 1, 1, 1, 2, 2, 2, 1, 1, 2 });
            colorID[(char)5] = new BarcodeSymbolPattern((char)5, 5, new byte[] { 1, 2, 1, 1, 2, 2, 2, 1, 1, 1 });
            colorID[(char)6] = new BarcodeSymbolPattern((char)6, 6, new byte[] { 1, 1, 1, 2, 2, 2, 2, 1, 1, 1 });
            colorID[(char)7] = new BarcodeSymbolPattern((char)7, 7, new byte[] { 1, 1, 1, 1, 2, 1, 2, 2, 1, 2 });
            colorID[(char)8] = new BarcodeSymbolPattern((char)8, 8, new byte[] { 1, 2, 1, 1, 2, 1, 2, 2, 1, 1 });
            colorID[(char)9] = new BarcodeSymbolPattern((char)9, 9, new byte[] { 1, 1, 1, 2, 2, 1, 2, 2, 1, 1 });
            colorID[(char)10] = new BarcodeSymbolPattern((char)10, 10, new byte[] { 2, 1, 1, 1, 1, 2, 1, 2, 2, 1 });
            colorID[(char)11] = new BarcodeSymbolPattern((char)11, 11, new byte[] { 2, 2, 1, 1, 1, 1, 1, 1, 2, 2 });
            colorID[(char)12] = new BarcodeSymbolPattern((char)12, 12, new byte[] { 2, 1, 1, 2, 1, 1, 1, 1, 2, 2 });
            colorID[(char)13] = new BarcodeSymbolPattern((char)13, 13, new byte[] { 2, 2, 1, 2, 1, 1, 1, 1, 2, 1 });
            colorID[(char)14] = new BarcodeSymbolPattern((char)14, 14, new byte[] { 2, 1, 1, 1, 1, 2, 1, 1, 2, 2 });
            colorID[(char)15] = new BarcodeSymbolPattern((char)15, 15, new byte[] { 2, 2, 1, 1, 1, 2, 1, 1, 2, 1 });
            colorID[(char)16] = new BarcodeSymbolPattern((char)16, 16, new byte[] { 2, 1, 1, 2, 1, 2, 1, 1, 2, 1 });
            colorID[(char)17] = new BarcodeSymbolPattern((char)17, 17, new byte[] { 2, 1, 1, 1, 1, 1, 1, 2, 2, 2 });
            colorID[(char)18] = new BarcodeSymbolPattern((char)18, 18, new byte[] { 2, 2, 1, 1, 1, 1, 1, 2, 2, 1 });
            colorID[(char)19] = new BarcodeSymbolPattern((char)19, 19, new byte[] { 2, 1, 1, 2, 1, 1, 1, 2, 2, 1 });
            colorID[(char)20] = new BarcodeSymbolPattern((char)20, 20, new byte[] { 1, 1, 2, 1, 1, 2, 1, 2, 2, 1 });
            colorID[(char)21] = new BarcodeSymbolPattern((char)21, 21, new byte[] { 1, 2, 2, 1, 1, 1, 1, 1, 2, 2 });
            colorID[(char)22] = new BarcodeSymbolPattern((char)22, 22, new byte[] { 1, 1, 2, 2, 1, 1, 1, 1, 2, 2 });
            colorID[(char)23] = new BarcodeSymbolPattern((char)23, 23, new byte[] { 1, 2, 2, 2, 1, 1, 1, 1, 2, 1 });
            colorID[(char)24] = new BarcodeSymbolPattern((char)24, 24, new byte[] { 1, 1, 2, 1, 1, 2, 1, 1, 2, 2 });
            colorID[(char)25] = new BarcodeSymbolPattern((char)25, 25, new byte[] { 1, 2, 2, 1, 1, 2, 1, 1, 2, 1 });
            colorID[(char)26] = new BarcodeSymbolPattern((char)26, 26, new byte[] { 1, 1, 2, 2, 1, 2, 1, 1, 2, 1 });
            colorID[(char)27] = new BarcodeSymbolPattern((char)27, 27, new byte[] { 1, 1, 2, 1, 1, 1, 1, 2, 2, 2 });
            colorID[(char)28] = new BarcodeSymbolPattern((char)28, 28, new byte[] { 1, 2, 2, 1, 1, 1, 1, 2, 2, 1 });
            colorID[(char)29] = new BarcodeSymbolPattern((char)29, 29, new byte[] { 1, 1, 2, 2, 1, 1, 1, 2, 2, 1 });
            colorID[(char)30] = new BarcodeSymbolPattern((char)30, 30, new byte[] { 2, 1, 2, 1, 1, 2, 1, 2, 1, 1 });
            colorID[(char)31] = new BarcodeSymbolPattern((char)31, 31, new byte[] { 2, 2, 2, 1, 1, 1, 1, 1, 1, 2 });
            colorID[(char)32] = new BarcodeSymbolPattern((char)32, 32, new byte[] { 2, 1, 2, 2, 1, 1, 1, 1, 1, 2 });
            colorID[(char)33] = new BarcodeSymbolPattern((char)33, 33, new byte[] { 2, 2, 2, 2, 1, 1, 1, 1, 1, 1 });
            colorID[(char)34] = new BarcodeSymbolPattern((char)34, 34, new byte[] { 2, 1, 2, 1, 1, 2, 1, 1, 1, 2 });
            colorID[(char)35] = new BarcodeSymbolPattern((char)35, 35, new byte[] { 2, 2, 2, 1, 1, 2, 1, 1, 1, 1 });
            colorID[(char)36] = new BarcodeSymbolPattern((char)36, 36, new byte[] { 2, 1, 2, 2, 1, 2, 1, 1, 1, 1 });
            colorID[(char)37] = new BarcodeSymbolPattern((char)37, 37, new byte[] { 2, 1, 2, 1, 1, 1, 1, 2, 1, 2 });
            colorID[(char)38] = new BarcodeSymbolPattern((char)38, 38, new byte[] { 2, 2, 2, 1, 1, 1, 1, 2, 1, 1 });
            colorID[(char)39] = new BarcodeSymbolPattern((char)39, 39, new byte[] { 2, 1, 2, 2, 1, 1, 1, 2, 1, 1 });
            colorID[(char)40] = new BarcodeSymbolPattern((char)40, 40, new byte[] { 1, 1, 1, 1, 2, 2, 1, 2, 2, 1 });
            colorID[(char)41] = new BarcodeSymbolPattern((char)41, 41, new byte[] { 1, 2, 1, 1, 2, 1, 1, 1, 2, 2 });
            colorID[(char)42] = new BarcodeSymbolPattern((char)42, 42, new byte[] { 1, 1, 1, 2, 2, 1, 1, 1, 2, 2 });
            colorID[(char)43] = new BarcodeSymbolPattern((char)43, 43, new byte[] { 1, 2, 1, 2, 2, 1, 1, 1, 2, 1 });
            colorID[(char)44] = new BarcodeSymbolPattern((char)44, 44, new byte[] { 1, 1, 1, 1, 2, 2, 1, 1, 2, 2 });
            colorID[(char)45] = new BarcodeSymbolPattern((char)45, 45, new byte[] { 1, 2, 1, 1, 2, 2, 1, 1, 2, 1 });
            colorID[(char)46] = new BarcodeSymbolPattern((char)46, 46, new byte[] { 1, 1, 1, 2, 2, 2, 1, 1, 2, 1 });
            colorID[(char)47] = new BarcodeSymbolPattern((char)47, 47, new byte[] { 1, 1, 1, 1, 2, 1, 1, 2, 2, 2 });
            colorID[(char)48] = new BarcodeSymbolPattern((char)48, 48, new byte[] { 1, 2, 1, 1, 2, 1, 1, 2, 2, 1 });
            colorID[(char)49] = new BarcodeSymbolPattern((char)49, 49, new byte[] { 1, 1, 1, 2, 2, 1, 1, 2, 2, 1 });
            colorID[(char)50] = new BarcodeSymbolPattern((char)50, 50, new byte[] { 2, 1, 1, 1, 2, 2, 1, 2, 1, 1 });
            colorID[(char)51] = new BarcodeSymbolPattern((char)51, 51, new byte[] { 2, 2, 1, 1, 2, 1, 1, 1, 1, 2 });
            colorID[(char)52] = new BarcodeSymbolPattern((char)52, 52, new byte[] { 2, 1, 1, 2, 2, 1, 1, 1, 1, 2 });
            colorID[(char)53] = new BarcodeSymbolPattern((char)53, 53, new byte[] { 2, 2, 1, 2, 2, 1, 1, 1, 1, 1 });
            colorID[(char)54] = new BarcodeSymbolPattern((char)54, 54, new byte[] { 2, 1, 1, 1, 2, 2, 1, 1, 1, 2 });
            colorID[(char)55] = new BarcodeSymbolPattern((char)55, 55, new byte[] { 2, 2, 1, 1, 2, 2, 1, 1, 1, 1 });
            colorID[(char)56] = new BarcodeSymbolPattern((char)56, 56, new byte[] { 2, 1, 1, 2, 2, 2, 1, 1, 1, 1 });
            colorID[(char)57] = new BarcodeSymbolPattern((char)57, 57, new byte[] { 2, 1, 1, 1, 2, 1, 1, 2, 1, 2 });
            colorID[(char)58] = new BarcodeSymbolPattern((char)58, 58, new byte[] { 2, 2, 1, 1, 2, 1, 1, 2, 1, 1 });
            colorID[(char)59] = new BarcodeSymbolPattern((char)59, 59, new byte[] { 2, 1, 1, 2, 2, 1, 1, 2, 1, 1 });
            colorID[(char)60] = new BarcodeSymbolPattern((char)60, 60, new byte[] { 1, 1, 2, 1, 2, 2, 1, 2, 1, 1 });
            colorID[(char)61] = new BarcodeSymbolPattern((char)61, 61, new byte[] { 1, 2, 2, 1, 2, 1, 1, 1, 1, 2 });
            colorID[(char)62] = new BarcodeSymbolPattern((char)62, 62, new byte[] { 1, 1, 2, 2, 2, 1, 1, 1, 1, 2 });
            colorID[(char)63] = new BarcodeSymbolPattern((char)63, 63, new byte[] { 1, 2, 2, 2, 2, 1, 1, 1, 1, 1 });
            colorID[(char)64] = new BarcodeSymbolPattern((char)64, 64, new byte[] { 1, 1, 2, 1, 2, 2, 1, 1, 1, 2 });
            colorID[(char)65] = new BarcodeSymbolPattern((char)65, 65, new byte[] { 1, 2, 2, 1, 2, 2, 1, 1, 1, 1 });
            colorID[(char)66] = new BarcodeSymbolPattern((char)66, 66, new byte[] { 1, 1, 2, 2, 2, 2, 1, 1, 1, 1 });
            colorID[(char)67] = new BarcodeSymbolPattern((char)67, 67, new byte[] { 1, 1, 2, 1, 2, 1, 1, 2, 1, 2 });
            colorID[(char)68] = new BarcodeSymbolPattern((char)68, 68, new byte[] { 1, 2, 2, 1, 2, 1, 1, 2, 1, 1 });
            colorID[(char)69] = new BarcodeSymbolPattern((char)69, 69, new byte[] { 1, 1, 2, 2, 2, 1, 1, 2, 1, 1 });
            colorID[(char)70] = new BarcodeSymbolPattern((char)70, 70, new byte[] { 1, 1, 1, 1, 1, 2, 2, 2, 2, 1 });
            colorID[(char)71] = new BarcodeSymbolPattern((char)71, 71, new byte[] { 1, 2, 1, 1, 1, 1, 2, 1, 2, 2 });
            colorID[(char)72] = new BarcodeSymbolPattern((char)72, 72, new byte[] { 1, 1, 1, 2, 1, 1, 2, 1, 2, 2 });
            colorID[(char)73] = new BarcodeSymbolPattern((char)73, 73, new byte[] { 1, 2, 1, 2, 1, 1, 2, 1, 2, 1 });
            colorID[(char)74] = new BarcodeSymbolPattern((char)74, 74, new byte[] { 1, 1, 1, 1, 1, 2, 2, 1, 2, 2 });
            colorID[(char)75] = new BarcodeSymbolPattern((char)75, 75, new byte[] { 1, 2, 1, 1, 1, 2, 2, 1, 2, 1 });
            colorID[(char)76] = new BarcodeSymbolPattern((char)76, 76, new byte[] { 1, 1, 1, 2, 1, 2, 2, 1, 2, 1 });
            colorID[(char)77] = new BarcodeSymbolPattern((char)77, 77, new byte[] { 1, 1, 1, 1, 1, 1, 2, 2, 2, 2 });
            colorID[(char)78] = new BarcodeSymbolPattern((char)78, 78, new byte[] { 1, 2, 1, 1, 1, 1, 2, 2, 2, 1 });
            colorID[(char)79] = new BarcodeSymbolPattern((char)79, 79, new byte[] { 1, 1, 1, 2, 1, 1, 2, 2, 2, 1 });
            colorID[(char)80] = new BarcodeSymbolPattern((char)80, 80, new byte[] { 2, 1, 1, 1, 1, 2, 2, 2, 1, 1 });
            colorID[(char)81] = new BarcodeSymbolPattern((char)81, 81, new byte[] { 2, 2, 1, 1, 1, 1, 2, 1, 1, 2 });
            colorID[(char)82] = new BarcodeSymbolPattern((char)82, 82, new byte[] { 2, 1, 1, 2, 1, 1, 2, 1, 1, 2 });
            colorID[(char)83] = new BarcodeSymbolPattern((char)83, 83, new byte[] { 2, 2, 1, 2, 1, 1, 2, 1, 1, 1 });
            colorID[(char)84] = new BarcodeSymbolPattern((char)84, 84, new byte[] { 2, 1, 1, 1, 1, 2, 2, 1, 1, 2 });
            colorID[(char)85] = new BarcodeSymbolPattern((char)85, 85, new byte[] { 2, 2, 1, 1, 1, 2, 2, 1, 1, 1 });
            colorID[(char)86] = new BarcodeSymbolPattern((char)86, 86, new byte[] { 2, 1, 1, 2, 1, 2, 2, 1, 1, 1 });
            colorID[(char)87] = new BarcodeSymbolPattern((char)87, 87, new byte[] { 2, 1, 1, 1, 1, 1, 2, 2, 1, 2 });
            colorID[(char)88] = new BarcodeSymbolPattern((char)88, 88, new byte[] { 2, 2, 1, 1, 1, 1, 2, 2, 1, 1 });
            colorID[(char)89] = new BarcodeSymbolPattern((char)89, 89, new byte[] { 2, 1, 1, 2, 1, 1, 2, 2, 1, 1 });
            colorID[(char)90] = new BarcodeSymbolPattern((char)90, 90, new byte[] { 1, 1, 2, 1, 1, 2, 2, 2, 1, 1 });
            colorID[(char)91] = new BarcodeSymbolPattern((char)91, 91, new byte[] { 1, 2, 2, 1, 1, 1, 2, 1, 1, 2 });
            colorID[(char)92] = new BarcodeSymbolPattern((char)92, 92, new byte[] { 1, 1, 2, 2, 1, 1, 2, 1, 1, 2 });
            colorID[(char)93] = new BarcodeSymbolPattern((char)93, 93, new byte[] { 1, 2, 2, 2, 1, 1, 2, 1, 1, 1 });
            colorID[(char)94] = new BarcodeSymbolPattern((char)94, 94, new byte[] { 1, 1, 2, 1, 1, 2, 2, 1, 1, 2 });
            colorID[(char)95] = new BarcodeSymbolPattern((char)95, 95, new byte[] { 1, 2, 2, 1, 1, 2, 2, 1, 1, 1 });
            colorID[(char)96] = new BarcodeSymbolPattern((char)96, 96, new byte[] { 1, 1, 2, 2, 1, 2, 2, 1, 1, 1 });
            colorID[(char)97] = new BarcodeSymbolPattern((char)97, 97, new byte[] { 1, 1, 2, 1, 1, 1, 2, 2, 1, 2 });
            colorID[(char)98] = new BarcodeSymbolPattern((char)98, 98, new byte[] { 1, 2, 2, 1, 1, 1, 2, 2, 1, 1 });
            // This ends the digit-pair block. The start and stop entries that follow are built
            // differently: their second argument is 0 rather than their key value, and their
            // arrays have four and three elements instead of ten.
            colorID[(char)99] = new BarcodeSymbolPattern((char)99, 99, new byte[] { 1, 1, 2, 2, 1, 1, 2, 2, 1, 1 });

            // Start
            colorID[(char)254] = new BarcodeSymbolPattern((char)254, 0, new byte[] { 1, 1, 1, 1 });

            // Stop
            colorID[(char)255] = new BarcodeSymbolPattern((char)255, 0, new byte[] { 2, 1, 1 });
        }

        /// <summary>
        /// Gets characters that compose barcode.
        /// </summary>
        protected override string GetBarcodeSymbols()
        {
            //'-Start Symbol().
            string startSymbol = (this.startSymbol == '\0' || !showStartStopCharacters) ? "" : new string(this.startSymbol, 1);

            //'-Last symbol().
            string stopSymbol = (this.stopSymbol == '\0' || !showStartStopCharacters) ? "" : new string(this.stopSymbol, 1);

            // The local startSymbol and stopSymbol strings above hide the fields of the same name.
            // Each is empty when its character is '\0' or when showStartStopCharacters is false,
            // so either mark can be left out on its own.
            Char[] checkSumSymbol = null;
            // Starts empty so that, when no checksum is produced, the concatenation below adds
            // nothing to the data.
            string checkSumSymbolString = "";

            // The base class supplies the checksum characters. The result may be null, and the
            // check below treats that the same as an empty array.
            checkSumSymbol = GetCheckSumSymbols();

            // Skipping the loop when the array is null keeps checkSumSymbolString empty instead of
            // failing on checkSumSymbol.Length.
            if (checkSumSymbol != null)
            {
                int i;

                // Copies the checksum characters in array order, so they end up in that order
                // after the data.
                for (i = 0; i < checkSumSymbol.Length; i++)
                {
                    // Each iteration builds a new string; for example, an array {'5'} gives "5"
                    // and {'1', '2'} gives "12".
                    checkSumSymbolString += checkSumSymbol[i];
                }
            }

            // The checksum is appended before encoding, so its digits take part in the padding and
            // pairing. For example, data "1234" with checksum "5" becomes "12345", then "012345",
            // then the characters 1, 23 and 45. The start and stop characters are added outside
            // GetDataToEncode because they are not digits and must not be parsed. If data is null,
            // C# string concatenation treats it as empty, leaving only the checksum to encode.
            string barcodeString = startSymbol +
                                   GetDataToEncode(data + checkSumSymbolString) +
                                   stopSymbol;

            // With start and stop shown, "12345" with no checksum yields five characters: 254,
            // then 1, 23 and 45, then 255.
            return barcodeString;
        }

        /// <summary>
        /// Encodes data to barcode data.
        /// </summary>
        protected override string GetDataToEncode(string originalData)
        {
            // One character is appended per pair, so the result is half as long as the padded
            // digit string: six digits give three characters.
            System.Text.StringBuilder dtb = new System.Text.StringBuilder();

            // Padding reassigns only this local variable; the caller's string is left as it was.
            string ldt = originalData; //'Local string for data.
            int i;

            // An odd number of digits would leave the final digit without a partner, so the loop
            // below could not take two characters at the last step.
            if (ldt.Length % 2 == 1)
            {
                // A leading zero makes the count even without changing the numeric value. For
                // example, "12345" becomes "012345" and pairs as 01, 23, 45 rather than 12, 34
                // plus a lone 5. An empty string has even length, is not padded, and produces an
                // empty result.
                ldt = "0" + ldt;
            }

            // After the padding above the length is even, so Substring(i, 2) never reaches past
            // the end of the string.
            for (i = 0; i < ldt.Length; i = i + 2)
            {
                // Pairs are taken from the left, so in "012345" they come out in order as "01",
                // "23" and "45".
                string cb = ldt.Substring(i, 2);
                // A two-digit pair parses to a value from 0 to 99, and casting it gives the
                // character with that code, which is exactly the colorID key set up in Initialize:
                // "45" becomes (char)45. A pair containing a letter, such as "4A", makes
                // Int32.Parse throw a FormatException.
                char c = (char)Int32.Parse(cb);

                // Pair characters are appended in input order, so the order of the encoded symbols
                // matches the order of the digits.
                dtb.Append(c);
            }

            // The returned string holds only the pair characters. The start and stop characters,
            // and the decision to show them, stay with GetBarcodeSymbols.
            return dtb.ToString();
        }
    }
}
