using Mivoza.Pdf.Pcl;
namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies a Code 32 barcode that encodes numeric data as base-32 symbols.
    /// </summary>
    public class PdfCode32Barcode : PdfCode39Barcode
    {
        /// <summary>
        /// Lookup table for base-32 digits, indexed by remainder 0 to 31, so it must hold at least
        /// 32 characters.
        /// </summary>
        private string outputEnabled = XmlFileSite.SaveToolbox(232180);

        /// <summary>
        /// Initializes a new instance of the PdfCode32Barcode class.
        /// </summary>
        public PdfCode32Barcode() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PdfCode32Barcode class with the specified data to encode.
        /// </summary>
        /// <param name="data">String that contains data to encode in barcode. Allowed characters are '0' to '9'.</param>
        public PdfCode32Barcode(string data) : base()
        {
            Data = data;
        }

        /// <summary>
        /// Initializes the barcode with the default values.
        /// </summary>
        protected override void Initialize()
        {
            startSymbol = '*'; //Start and stop symbol
            stopSymbol = '*';

            // The bar widths in the symbol patterns below use 1 for a narrow element and 3 for a
            // wide one, matching this ratio.
            wideToNarrowRatio = 3; //a wide bar is 3 times the width of a narrow bar

            allowedSymbols = XmlFileSite.SaveToolbox(232072);
            // GetCheckSumSymbols reads data[0] through data[7] directly, so the data must be
            // exactly eight digits.
            requiredLength = new int[] { 8 };
            showCheckSum = true;//calculate check digit

            //1 narrow, 3 wide bar
            colorID['0'] = new Pcl.BarcodeSymbol('0', 0, new byte[] { 1, 1, 1, 3, 3, 1, 3, 1, 1 });
            colorID['1'] = new Pcl.BarcodeSymbol('1', 1, new byte[] { 3, 1, 1, 3, 1, 1, 1, 1, 3 });
            colorID['2'] = new Pcl.BarcodeSymbol('2', 2, new byte[] { 1, 1, 3, 3, 1, 1, 1, 1, 3 });
            colorID['3'] = new Pcl.BarcodeSymbol('3', 3, new byte[] { 3, 1, 3, 3, 1, 1, 1, 1, 1 });
            colorID['4'] = new Pcl.BarcodeSymbol('4', 4, new byte[] { 1, 1, 1, 3, 3, 1, 1, 1, 3 });
            colorID['5'] = new Pcl.BarcodeSymbol('5', 5, new byte[] { 3, 1, 1, 3, 3, 1, 1, 1, 1 });
            colorID['6'] = new Pcl.BarcodeSymbol('6', 6, new byte[] { 1, 1, 3, 3, 3, 1, 1, 1, 1 });
            colorID['7'] = new Pcl.BarcodeSymbol('7', 7, new byte[] { 1, 1, 1, 3, 1, 1, 3, 1, 3 });
            colorID['8'] = new Pcl.BarcodeSymbol('8', 8, new byte[] { 3, 1, 1, 3, 1, 1, 3, 1, 1 });
            colorID['9'] = new Pcl.BarcodeSymbol('9', 9, new byte[] { 1, 1, 3, 3, 1, 1, 3, 1, 1 });
            colorID['B'] = new Pcl.BarcodeSymbol('B', 10, new byte[] { 1, 1, 3, 1, 1, 3, 1, 1, 3 });
            colorID['C'] = new Pcl.BarcodeSymbol('C', 11, new byte[] { 3, 1, 3, 1, 1, 3, 1, 1, 1 });
            colorID['D'] = new Pcl.BarcodeSymbol('D', 12, new byte[] { 1, 1, 1, 1, 3, 3, 1, 1, 3 });
            colorID['F'] = new Pcl.BarcodeSymbol('F', 13, new byte[] { 1, 1, 3, 1, 3, 3, 1, 1, 1 });
            colorID['G'] = new Pcl.BarcodeSymbol('G', 14, new byte[] { 1, 1, 1, 1, 1, 3, 3, 1, 3 });
            colorID['H'] = new Pcl.BarcodeSymbol('H', 15, new byte[] { 3, 1, 1, 1, 1, 3, 3, 1, 1 });
            colorID['J'] = new Pcl.BarcodeSymbol('J', 16, new byte[] { 1, 1, 1, 1, 3, 3, 3, 1, 1 });
            colorID['K'] = new Pcl.BarcodeSymbol('K', 17, new byte[] { 3, 1, 1, 1, 1, 1, 1, 3, 3 });
            colorID['L'] = new Pcl.BarcodeSymbol('L', 18, new byte[] { 1, 1, 3, 1, 1, 1, 1, 3, 3 });
            colorID['M'] = new Pcl.BarcodeSymbol('M', 19, new byte[] { 3, 1, 3, 1, 1, 1, 1, 3, 1 });
            colorID['N'] = new Pcl.BarcodeSymbol('N', 20, new byte[] { 1, 1, 1, 1, 3, 1, 1, 3, 3 });
            colorID['P'] = new Pcl.BarcodeSymbol('P', 21, new byte[] { 1, 1, 3, 1, 3, 1, 1, 3, 1 });
            colorID['Q'] = new Pcl.BarcodeSymbol('Q', 22, new byte[] { 1, 1, 1, 1, 1, 1, 3, 3, 3 });
            colorID['R'] = new Pcl.BarcodeSymbol('R', 23, new byte[] { 3, 1, 1, 1, 1, 1, 3, 3, 1 });
            colorID['S'] = new Pcl.BarcodeSymbol('S', 24, new byte[] { 1, 1, 3, 1, 1, 1, 3, 3, 1 });
            colorID['T'] = new Pcl.BarcodeSymbol('T', 25, new byte[] { 1, 1, 1, 1, 3, 1, 3, 3, 1 });
            colorID['U'] = new Pcl.BarcodeSymbol('U', 26, new byte[] { 3, 3, 1, 1, 1, 1, 1, 1, 3 });
            colorID['V'] = new Pcl.BarcodeSymbol('V', 27, new byte[] { 1, 3, 3, 1, 1, 1, 1, 1, 3 });
            colorID['W'] = new Pcl.BarcodeSymbol('W', 28, new byte[] { 3, 3, 3, 1, 1, 1, 1, 1, 1 });
            colorID['X'] = new Pcl.BarcodeSymbol('X', 29, new byte[] { 1, 3, 1, 1, 3, 1, 1, 1, 3 });
            colorID['Y'] = new Pcl.BarcodeSymbol('Y', 30, new byte[] { 3, 3, 1, 1, 3, 1, 1, 1, 1 });
            colorID['Z'] = new Pcl.BarcodeSymbol('Z', 31, new byte[] { 1, 3, 3, 1, 3, 1, 1, 1, 1 });
            // The start and stop symbol shares value 0 with '0' but has its own bar pattern, so
            // the two still draw differently.
            colorID['*'] = new Pcl.BarcodeSymbol('*', 0, new byte[] { 1, 3, 1, 1, 3, 1, 3, 1, 1 });
        }

        /// <summary>
        /// Returns an array contains the checksum for the specified data.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            // Check Digit: The check digit is 
            //calculated by adding the data characters in the odd 
            //positions and the digits of the data characters
            //in even positions multiplied by 2.
            //The check character is then obtained from this 
            //sum mod 10.
            int evenOdd = data[0] - '0';
            // Digits at even indexes (0, 2, 4, 6) are added as they are; digits at odd indexes (1,
            // 3, 5, 7) are doubled.
            int evenEvenTimes2 = 2 * (data[1] - '0');
            evenOdd += data[2] - '0';
            int evenEvenTimes2again = 2 * (data[3] - '0');
            evenOdd += data[4] - '0';
            int evenEvenTimes2again2 = 2 * (data[5] - '0');
            evenOdd += data[6] - '0';

            int evenEvenTimes2again3 = 2 * (data[7] - '0');
            // Each doubled value adds the sum of its own digits, so 16 adds 1 + 6. For "12345678":
            // 1+3+5+7 = 16, the doubled values 4, 8, 12, 16 add 4+8+1+2+1+6 = 22, the total is 38,
            // and the check digit is 8.
            int evenEvenX2 = evenEvenTimes2 / 10 + evenEvenTimes2again / 10 + evenEvenTimes2again2 / 10 + evenEvenTimes2again3 / 10
               + evenEvenTimes2 % 10 + evenEvenTimes2again % 10 + evenEvenTimes2again2 % 10 + evenEvenTimes2again3 % 10;

            int fullhundred = evenOdd + evenEvenX2;
            // Only the last digit of the sum is kept, so the check is always a single character
            // '0' to '9'.
            int checkSum = fullhundred % 10;

            char[] result = new char[1];
            result[0] = (char)(checkSum + '0');

            return result;
        }

        /// <summary>
        /// Returns barcode characters.
        /// </summary>
        protected override string GetBarcodeSymbols()
        {
            // The start and stop marks are added only when the symbol is set and start/stop
            // display is on; otherwise an empty string is used.
            string resultStart = (startSymbol != 0 && showStartStopCharacters) ? new string(startSymbol, 1) : string.Empty;
            string resultStop = (stopSymbol != 0 && showStartStopCharacters) ? new string(stopSymbol, 1) : string.Empty;

            char[] checkSumString = null;
            string CheckSumSym = "";

            checkSumString = GetCheckSumSymbols();
            if (checkSumString != null)
            {
                for (int i = 0; i < checkSumString.Length; i++)
                {
                    CheckSumSym += checkSumString[i];
                }
            }

            // The check digit is appended before the base-32 conversion, so it becomes part of the
            // converted number rather than a separate symbol.
            string result = (resultStart + GetDataToEncode(data + CheckSumSym) + resultStop);


            return result;
        }

        /// <summary>
        /// Converts the decimal number to base-32 symbols, padded at the front to six symbols.
        /// </summary>
        /// <param name="originalData">Input data is a number written in decimal as a string.</param>
        protected override string GetDataToEncode(string originalData)
        {

            System.Text.StringBuilder builder = new System.Text.StringBuilder();


            // Eight data digits plus one check digit give at most 999,999,999, which fits in Int32
            // (maximum 2,147,483,647). Non-digit or overlong input makes Parse throw.
            int data_int = System.Int32.Parse(originalData);

            // The loop runs until the value is used up and at least six symbols are written, so
            // small values are padded with the symbol for 0.
            while (data_int != 0 || builder.Length < 6)
            {

                int num = data_int % 32;
                data_int /= 32;

                // Remainders come out least significant first, so each one is inserted at the
                // front. For example, 100 gives 100 % 32 = 4 and then 3, so the symbol for 3 comes
                // before the symbol for 4.
                builder.Insert(0, outputEnabled[num]);
            }
            // A fixed prefix is placed in front of the base-32 symbols.
            return (XmlFileSite.SaveToolbox(145876))
                + (builder.ToString());
        }

        /// <summary>
        /// Returns barcode text.
        /// </summary>
        protected override string GetBarcodeText()
        {
            // A fixed prefix is placed in front of the text the base class produces.
            return XmlFileSite.SaveToolbox(36675) + (base.GetBarcodeText());
        }


    }
}
