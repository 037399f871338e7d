using System;
using System.Globalization;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Provides the Bates number of each page: a prefix, the page's number padded with zeros to
    /// a number of digits, and a suffix. The first page gets the start number and each following
    /// page the next one.
    /// </summary>
    public class PdfBatesNumberProvider
    {
        private string prefix;
        private string suffix;
        private int startNumber;
        private int digits;

        #region .ctor...

        /// <summary>
        /// Creates new instance of PdfBatesNumberProvider class that numbers pages from 1 with 6
        /// digits and no prefix or suffix.
        /// </summary>
        public PdfBatesNumberProvider()
        {
            this.prefix = "";
            this.suffix = "";
            this.startNumber = 1;
            this.digits = 6;
        }

        #endregion

        #region Properties...

        /// <summary>
        /// Gets or sets the text written before the number.
        /// </summary>
        public string Prefix
        {
            get { return this.prefix; }
            set { this.prefix = value ?? ""; }
        }

        /// <summary>
        /// Gets or sets the text written after the number.
        /// </summary>
        public string Suffix
        {
            get { return this.suffix; }
            set { this.suffix = value ?? ""; }
        }

        /// <summary>
        /// Gets or sets the number of the first page.
        /// </summary>
        public int StartNumber
        {
            get { return this.startNumber; }
            set { this.startNumber = value; }
        }

        /// <summary>
        /// Gets or sets the least number of digits; shorter numbers are padded with zeros.
        /// </summary>
        public int Digits
        {
            get { return this.digits; }
            set { this.digits = value; }
        }

        #endregion

        #region Internal methods...

        /// <summary>
        /// Returns the Bates number of the page with the given zero-based index.
        /// </summary>
        internal string GetBatesNumber(int pageIndex)
        {
            string number = ((long)this.startNumber + pageIndex).ToString(CultureInfo.InvariantCulture);
            return this.prefix + number.PadLeft(this.digits, '0') + this.suffix;
        }

        /// <summary>
        /// Returns the provider's settings as text, stored with each stamped page.
        /// </summary>
        internal string GetSettingsText()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}", this.prefix, this.startNumber, this.digits, this.suffix);
        }

        #endregion
    }
}
