/*
 * Encodes UPC-E: seven digits whose first must be 0 or 1, with the check digit computed from the
 * data expanded to UPC-A form. The first digit and the check digit are not drawn as bars. Together
 * they choose a row of parityPatterns, whose entries are added to the six remaining digits to form
 * the encoded symbols. ExpandToUpca therefore runs both for the text and for the encoding.
 */
using System.Text;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfUpceBarcode : PdfEanBarcode
    {
        /// <summary>
        /// Twenty rows of six entries, indexed by the check digit plus 10 when the first digit is
        /// not '0'.
        /// </summary>
        private byte[][] parityPatterns;

        public PdfUpceBarcode()
        {
        }

        public PdfUpceBarcode(string data)
          : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.separateCheckDigit = true;
            this.splitData = false;
            this.requiredLength = new int[1] { 7 };
            this.parityPatterns = new byte[20][]{new byte[6]
      {
        (byte) 16,
        (byte) 16,
        (byte) 16,
        (byte) 0,
        (byte) 0,
        (byte) 0
      }, new byte[6]
      {
        (byte) 16,
        (byte) 16,
        (byte) 0,
        (byte) 16,
        (byte) 0,
        (byte) 0
      }, new byte[6]
      {
        (byte) 16,
        (byte) 16,
        (byte) 0,
        (byte) 0,
        (byte) 16,
        (byte) 0
      }, new byte[6]
      {
        (byte) 16,
        (byte) 16,
        (byte) 0,
        (byte) 0,
        (byte) 0,
        (byte) 16
      }, new byte[6]
      {
        (byte) 16,
        (byte) 0,
        (byte) 16,
        (byte) 16,
        (byte) 0,
        (byte) 0
      }, new byte[6]
      {
        (byte) 16,
        (byte) 0,
        (byte) 0,
        (byte) 16,
        (byte) 16,
        (byte) 0
      }, new byte[6]
      {
        (byte) 16,
        (byte) 0,
        (byte) 0,
        (byte) 0,
        (byte) 16,
        (byte) 16
      }, new byte[6]
      {
        (byte) 16,
        (byte) 0,
        (byte) 16,
        (byte) 0,
        (byte) 16,
        (byte) 0
      }, new byte[6]
      {
        (byte) 16,
        (byte) 0,
        (byte) 16,
        (byte) 0,
        (byte) 0,
        (byte) 16
      }, new byte[6]
      {
        (byte) 16,
        (byte) 0,
        (byte) 0,
        (byte) 16,
        (byte) 0,
        (byte) 16
      }, new byte[6]
      {
        (byte) 0,
        (byte) 0,
        (byte) 0,
        (byte) 16,
        (byte) 16,
        (byte) 16
      }, new byte[6]
      {
        (byte) 0,
        (byte) 0,
        (byte) 16,
        (byte) 0,
        (byte) 16,
        (byte) 16
      }, new byte[6]
      {
        (byte) 0,
        (byte) 0,
        (byte) 16,
        (byte) 16,
        (byte) 0,
        (byte) 16
      }, new byte[6]
      {
        (byte) 0,
        (byte) 0,
        (byte) 16,
        (byte) 16,
        (byte) 16,
        (byte) 0
      }, new byte[6]
      {
        (byte) 0,
        (byte) 16,
        (byte) 0,
        (byte) 0,
        (byte) 16,
        (byte) 16
      }, new byte[6]
      {
        (byte) 0,
        (byte) 16,
        (byte) 16,
        (byte) 0,
        (byte) 0,
        (byte) 16
      }, new byte[6]
      {
        (byte) 0,
        (byte) 16,
        (byte) 16,
        (byte) 16,
        (byte) 0,
        (byte) 0
      }, new byte[6]
      {
        (byte) 0,
        (byte) 16,
        (byte) 0,
        (byte) 16,
        (byte) 0,
        (byte) 16
      }, new byte[6]
      {
        (byte) 0,
        (byte) 16,
        (byte) 0,
        (byte) 16,
        (byte) 16,
        (byte) 0
      }, new byte[6]
      {
        (byte) 0,
        (byte) 16,
        (byte) 16,
        (byte) 0,
        (byte) 16,
        (byte) 0
      }};
            this.colorID['\u00FF'] = new OptionsEditor('\u00FF', 0, new byte[7]
      {
        (byte) 0,
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 1
      });
        }

        protected override string GetBarcodeText()
        {
            string expandedData = this.ExpandToUpca(this.data);
            // The text is the seven data digits followed by the check digit, eight characters in
            // all.
            return this.data + new string(this.GetCheckSumSymbols(expandedData));
        }

        protected override string GetBarcodeSymbols()
        {
            // Drops the first digit, so six digits are encoded, one per parity entry. The dropped
            // digit is carried instead by the choice of parity row.
            return ((int) this.startSymbol == 0 || !this.showStartStopCharacters ? "" : new string(this.startSymbol, 1)) + this.GetDataToEncode(this.data.Substring(1)) + ((int) this.stopSymbol == 0 || !this.showStartStopCharacters ? "" : new string(this.stopSymbol, 1));
        }

        protected override string GetDataToEncode(string originalData)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string expandedData = this.ExpandToUpca(this.data);
            // For example, check digit '7' with first digit '1' gives row 7 + 10 = 17, while a
            // first digit of '0' uses rows 0 to 9.
            int index = ((int) this.GetCheckSumSymbols(expandedData)[0] - 48) + ((int) this.data[0] == 48 ? 0 : 10);
            byte[] numArray = this.parityPatterns[index];
            for (int charIndex = 0; charIndex < originalData.Length; ++charIndex)
            {
                int num = (int) originalData[charIndex] - 48;
                // Each entry is 0 or 16, so digit d becomes the character with code d or d + 16.
                // originalData must be no longer than six characters, or the row index runs past
                // its end.
                stringBuilder.Append((char) (num + (int) numArray[charIndex]));
            }
            return stringBuilder.ToString();
        }

        private string ExpandToUpca(string upceData)
        {
            string str = "";
            // Each case, keyed on the seventh digit, yields ten digits after the first, 11 in all.
            // For "0123452" the last digit 2 gives "0" + "12" + "2" + "0000" + "345" =
            // "01220000345".
            if ((int) upceData[6] == 48 || (int) upceData[6] == 49 || (int) upceData[6] == 50)
                str = upceData.Substring(1, 2) + upceData.Substring(6, 1) + "0000" + upceData.Substring(3, 3);
            // A last digit of 3 keeps three digits before five zeros and two after. A 4 keeps four
            // and one, and 5 to 9 keep five digits, then four zeros, then the last digit.
            if ((int) upceData[6] == 51)
                str = upceData.Substring(1, 3) + "00000" + upceData.Substring(4, 2);
            if ((int) upceData[6] == 52)
                str = upceData.Substring(1, 4) + "00000" + upceData.Substring(5, 1);
            if ((int) upceData[6] == 53 || (int) upceData[6] == 54 || ((int) upceData[6] == 55 || (int) upceData[6] == 56) || (int) upceData[6] == 57)
                str = upceData.Substring(1, 5) + "0000" + upceData.Substring(6, 1);
            // A non-digit seventh character matches no case, so only the first character is
            // returned.
            return upceData.Substring(0, 1) + str;
        }

        protected internal override bool ValidateData(string rawData)
        {
            bool flag = base.ValidateData(rawData);
            // Only 0 or 1 may lead, which keeps the parity row index within the 20 rows.
            if (flag && (int) rawData[0] != 48 && (int) rawData[0] != 49)
                flag = false;
            return flag;
        }
    }
}
