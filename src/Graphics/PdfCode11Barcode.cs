/*
 * Defines Code 11: start and stop '*', five-element patterns of three bars and two spaces, and
 * check symbols on by default. GetCheckSumSymbols computes one or two weighted modulo-11 check
 * values from the data. It maps each value back to a character through the SymbolValue stored in
 * each table entry.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfCode11Barcode : Pdf1DBarcode
    {
        public PdfCode11Barcode()
            : base()
        {
        }

        public PdfCode11Barcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            this.startSymbol = '*';
            this.stopSymbol = '*';
            allowedSymbols = XmlFileSite.SaveToolbox(231350);
            // Runs after the base constructor set enableCheckSum to false, so check symbols
            // default to on here.
            this.enableCheckSum = true;
            colorID['0'] = new OptionsEditor('0', 0, new byte[] { 1, 1, 1, 1, 2 });
            colorID['1'] = new OptionsEditor('1', 1, new byte[] { 2, 1, 1, 1, 2 });
            colorID['2'] = new OptionsEditor('2', 2, new byte[] { 1, 2, 1, 1, 2 });
            colorID['3'] = new OptionsEditor('3', 3, new byte[] { 2, 2, 1, 1, 1 });
            colorID['4'] = new OptionsEditor('4', 4, new byte[] { 1, 1, 2, 1, 2 });
            colorID['5'] = new OptionsEditor('5', 5, new byte[] { 2, 1, 2, 1, 1 });
            colorID['6'] = new OptionsEditor('6', 6, new byte[] { 1, 2, 2, 1, 1 });
            colorID['7'] = new OptionsEditor('7', 7, new byte[] { 1, 1, 1, 2, 2 });
            colorID['8'] = new OptionsEditor('8', 8, new byte[] { 2, 1, 1, 2, 1 });
            colorID['9'] = new OptionsEditor('9', 9, new byte[] { 2, 1, 1, 1, 1 });
            // '-' carries value 10, the one modulo-11 result no digit covers; '*' shares value 0
            // with '0'.
            colorID['-'] = new OptionsEditor('-', 10, new byte[] { 1, 1, 2, 1, 1 });
            colorID['*'] = new OptionsEditor('*', 0, new byte[] { 1, 1, 2, 2, 1 });
        }

        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                char checkDigit = '\0';
                char secondCheckDigit = '\0';
                int checkValue = 0;
                OptionsEditor barCode;
                string actualSymbols = this.data;
                int actualLength = actualSymbols.Length;
                int weight;

                for (int i = 0; i < actualLength; i++)
                {
                    // Weights run 1 to 10 from the rightmost character and then repeat. For data
                    // "123" the sum is 1*3 + 2*2 + 3*1 = 10, and 10 % 11 = 10 maps to '-'.
                    weight = (actualLength - i) % 10;
                    if (weight == 0)
                        weight = 10;
                    barCode = colorID[actualSymbols[i]];
                    if (barCode != null)
                    {
                        checkValue += barCode.SymbolValue * weight;
                    }
                }

                checkValue %= 11;

                checkDigit = GetSymbolByValue(checkValue);

                if (checkDigit != '\0')
                {
                    // The second check value is computed over the data plus the first check
                    // symbol.
                    actualSymbols += checkDigit;
                }

                // Only when data plus first check symbol reach 10 characters; "123-" has 4, so it
                // gets just one. Weights here run 1 to 9 from the right.
                if (actualSymbols.Length >= 10)
                {
                    checkValue = 0;
                    actualLength = actualSymbols.Length;
                    for (int i = 0; i < actualLength; i++)
                    {
                        weight = (actualLength - i) % 9;
                        if (weight == 0)
                            weight = 9;
                        barCode = colorID[actualSymbols[i]];
                        if (barCode != null)
                        {
                            checkValue += barCode.SymbolValue * weight;
                        }
                    }
                    checkValue %= 11;
                    secondCheckDigit = GetSymbolByValue(checkValue);
                }

                // One or two entries, first check symbol first.
                int checkDigitCount = 1;
                if (secondCheckDigit != '\0')
                    ++checkDigitCount;

                char[] checkSymbols = new char[checkDigitCount];

                checkSymbols[0] = checkDigit;
                if (secondCheckDigit != '\0')
                    checkSymbols[1] = secondCheckDigit;

                return checkSymbols;

            }
            return null;
        }
    }
}
