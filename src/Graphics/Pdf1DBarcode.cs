/*
 * Lays out and draws one-dimensional bar-and-space barcodes. The base constructor sets defaults
 * and then calls the virtual Initialize, where each symbology fills colorID with its symbols'
 * module widths and sets its start and stop symbols and allowed characters. GetBarcodeSymbols
 * joins the start symbol, the encoded data, the check symbols and the stop symbol. GetBarcodeWidth
 * adds up their modules, and Render scales that by xDimension and draws each symbol through
 * DrawSymbol before drawing the text from GetBarcodeText. Check symbols come from
 * GetCheckSumSymbols, which subclasses override.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public abstract class Pdf1DBarcode : PdfBarcode
    {
        protected double barWidthReduction;
        protected bool enableCheckSum;
        protected PdfFont font;
        protected PdfBarcodeTextPosition barcodeTextPosition;
        protected bool showCheckSum;
        protected bool showStartStopCharacters;
        protected int[] requiredLength;
        protected char startSymbol;
        protected char stopSymbol;
        protected double intercharacterGapSize;
        protected string allowedSymbols;
        /// <summary>
        /// Maps each encodable character to its OptionsEditor entry. Lookups use the dictionary
        /// indexer, so a character with no entry throws KeyNotFoundException in DrawSymbol and
        /// GetSymbolWidth.
        /// </summary>
        internal Dictionary<char, OptionsEditor> colorID;

        /// <summary>
        /// The ten digits, the symbols of the numeric barcodes.
        /// </summary>
        protected const string CCD1 = "0123456789";

        /// <summary>
        /// The digits and the capital letters, the symbols of the 4-state postal barcodes.
        /// </summary>
        protected const string CA2 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        
        /// <summary>
        /// Defaults are assigned before Initialize so that a subclass's Initialize can overwrite
        /// them and add to colorID, which must already exist. Initialize runs before any subclass
        /// constructor body, so a value set in that body replaces the one Initialize chose.
        /// </summary>
        public Pdf1DBarcode()
        {
            enableCheckSum = false;
            this.xDimension = 0.864f;
            this.font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10.0);
            this.barcodeTextPosition = PdfBarcodeTextPosition.Bottom;
            this.showCheckSum = false;
            showStartStopCharacters = true;
            intercharacterGapSize = 1.0d;
            QuietZones.Left = QuietZones.Right = 2.0d;
            requiredLength = null;
            startSymbol = '\0';
            stopSymbol = '\0';
            allowedSymbols = "";
            colorID = new Dictionary<char, OptionsEditor>();
            barWidthReduction = 0.0d;
            Initialize();
        }

        /// <summary>
        /// Data is assigned only after the parameterless constructor, and so Initialize, has run.
        /// </summary>
        public Pdf1DBarcode(string data)
            : this()
        {
            Data = data;
        }

        public bool EnableCheckSum
        {
            get { return enableCheckSum; }
            set { enableCheckSum = value; }
        }

        public PdfFont Font
        {
            get { return this.font; }
            set { this.font = value; }
        }

        public PdfBarcodeTextPosition BarcodeTextPosition
        {
            get { return this.barcodeTextPosition; }
            set { this.barcodeTextPosition = value; }
        }

        public bool ShowCheckSum
        {
            get { return this.showCheckSum; }
            set { this.showCheckSum = value; }
        }

        /// <summary>
        /// Exposes requiredLength, the data lengths ValidateData accepts; null allows any length.
        /// </summary>
        internal int[] PrintDirectory
        {
            get { return requiredLength; }
            set { requiredLength = value; }
        }

        internal char StartSymbol
        {
            get { return startSymbol; }
            set { startSymbol = value; }
        }

        internal char StopSymbol
        {
            get { return stopSymbol; }
            set { stopSymbol = value; }
        }

        internal double TogglePartition
        {
            get { return intercharacterGapSize; }
            set { intercharacterGapSize = value; }
        }

        internal string DisableTemplate
        {
            get { return allowedSymbols; }
            set { allowedSymbols = value; }
        }

        internal Dictionary<char, OptionsEditor> SymbolTable
        {
            get { return colorID; }
            set { colorID = value; }
        }
        
        protected override void Initialize()
        {
        }

        /// <summary>
        /// Module count times module width, e.g. 35 modules at 0.864 gives 30.24.
        /// </summary>
        protected override double GetActualWidth()
        {
            return this.GetBarcodeWidth() * this.xDimension;
        }

        /// <summary>
        /// yDimension plus the DetachFunction and CloseConfig margins counted in modules, plus one
        /// font height when the text sits above or below the bars; the embedded positions and None
        /// add nothing for text.
        /// </summary>
        protected override double GetActualHeight()
        {
            double result = this.yDimension + (this.DetachFunction + this.CloseConfig) * this.xDimension;

            if (this.barcodeTextPosition == PdfBarcodeTextPosition.Top || this.barcodeTextPosition == PdfBarcodeTextPosition.Bottom)
            {
                if (this.font != null)
                {
                    result += this.font.Size;
                }
            }

            return result;
        }

        /// <summary>
        /// Null or empty data passes. Otherwise every character must appear in allowedSymbols, so
        /// with the empty default any non-empty data fails. When requiredLength is set, the length
        /// must also equal one of its entries: with {12, 13}, a 5-character string is rejected.
        /// </summary>
        protected internal override bool ValidateData(string rawData)
        {
            if (rawData == null || rawData.Length == 0)
            {
                return true;
            }

            for (int i = 0; i < rawData.Length; i++)
            {
                if (allowedSymbols.IndexOf(rawData[i]) == -1)
                    return false;
            }

            if (requiredLength != null)
            {
                for (int i = 0; i < requiredLength.Length; i++)
                {
                    if (rawData.Length == requiredLength[i])
                        return true;
                }
                return false;
            }

            return true;
        }

        protected internal override void Render()
        {
            string symbols = this.GetBarcodeSymbols();
            double backgroundWidth = this.GetBarcodeWidth() * this.xDimension;
            // With zero width nothing is drawn, not even the background.
            if (backgroundWidth == 0)
            {
                return;
            }

            double textWidth = 0.0d;
            double textHeight = 0.0d;
            double backgroundHeight = this.Height;
            double fillWidth = this.Width;
            double barY = this.managerInstance + this.DetachFunction * this.xDimension;
            string text = this.GetBarcodeText();

            if (this.barcodeTextPosition != PdfBarcodeTextPosition.None)
            {
                textWidth = this.font.GetTextWidth(text);
                textHeight = this.font.Size;
            }

            if (this.backgroundColor != null)
                this.optionsSet.FillRectangle(this.left, this.managerInstance, fillWidth, backgroundHeight, this.backgroundColor);
            
            // Removing both margins leaves backgroundHeight as the band that holds the bars and
            // the text.
            backgroundHeight -= (this.DetachFunction + this.CloseConfig) * this.xDimension;
            double barHeight = backgroundHeight;
            
            if (this.barcodeTextPosition != PdfBarcodeTextPosition.None)
            {
                if (this.barcodeTextPosition == PdfBarcodeTextPosition.Top || this.barcodeTextPosition == PdfBarcodeTextPosition.Bottom)
                {
                    // Text above or below takes its font height plus one unit of spacing from the
                    // bar height. With Top the bars also move down by that amount. Embedded
                    // positions keep the full bar height.
                    barHeight = backgroundHeight - textHeight - 1.0d;
                    if (this.barcodeTextPosition == PdfBarcodeTextPosition.Top)
                    {
                        barY += textHeight + 1.0d;
                    }
                }
            }

            // barX is relative to left; DrawSymbol adds left back when drawing.
            double barX = this.LeftQuietZone * this.xDimension;

            for (int i = 0; i < symbols.Length; i++)
            {
                double symbolWidth = this.DrawSymbol(symbols[i], barX, barY, barHeight, this.xDimension);
                barX += symbolWidth + this.intercharacterGapSize * this.xDimension;
            }

            if (this.barcodeTextPosition != PdfBarcodeTextPosition.None)
            {
                // Top and TopEmbedded align the text to the top of the band, and every other
                // position to the bottom.
                PdfStringVerticalAlign verticalAlign = this.barcodeTextPosition == PdfBarcodeTextPosition.Top || this.barcodeTextPosition == PdfBarcodeTextPosition.TopEmbedded ? PdfStringVerticalAlign.Top : PdfStringVerticalAlign.Bottom;
                this.optionsSet.DrawBarcodeText(text, this.font, this.left, this.managerInstance + this.DetachFunction * this.xDimension, backgroundWidth, backgroundHeight, textWidth, verticalAlign, this.textColor, this.backgroundColor);
            }
        }

        /// <summary>
        /// Even indices of ModuleWidths are bars and odd indices are spaces. Only bars are filled,
        /// each narrowed by barWidthReduction and shifted by half of it to stay centred; a bar left
        /// with no positive width is skipped. Every element still advances x by its full width, and
        /// that advance is returned, e.g. widths {1,1,2,2,1,2,1} at 0.864 return 8.64.
        /// </summary>
        internal override double DrawSymbol(char symbol, double x, double y, double height, double moduleWidth)
        {
            OptionsEditor barCode = colorID[symbol];
            double initialX = x;
            x = left + x;

            if (barCode != null)
            {
                for (int i = 0; i < barCode.ModuleWidths.Length; i++)
                {
                    if (i % 2 == 0 && barCode.ModuleWidths[i] * moduleWidth - barWidthReduction > 0)
                        this.optionsSet.FillRectangle(x + barWidthReduction / 2, y, barCode.ModuleWidths[i] * moduleWidth - 
                            barWidthReduction, height, barColor);
                    x += barCode.ModuleWidths[i] * moduleWidth;
                }
            }

            return x - left - initialX;
        }

        /// <summary>
        /// Plain sum of the entry's ModuleWidths, or 0 for a null entry.
        /// </summary>
        internal virtual double GetSymbolWidth(char symbol)
        {
            OptionsEditor barCode = colorID[symbol];

            if (barCode == null)
                return 0.0d;

            return barCode.ComputeWidth(1);
        }

        /// <summary>
        /// Result is in modules, not drawing units: left quiet zone, each symbol,
        /// intercharacterGapSize between neighbours but not after the last, then the right quiet
        /// zone. For Codabar data "1" the symbols "A1B" have 10, 9 and 10 modules, so with quiet
        /// zones of 2 and a gap of 1 the total is 2+10+1+9+1+10+2 = 35.
        /// </summary>
        protected internal virtual double GetBarcodeWidth()
        {
            double width = this.LeftQuietZone;

            string symbols = this.GetBarcodeSymbols();

            for (int i = 0; i < symbols.Length; i++)
            {
                width += this.GetSymbolWidth(symbols[i]);
                if (i != symbols.Length - 1)
                {
                    width += this.intercharacterGapSize;
                }
            }

            width += this.RightQuietZone;
            return width;
        }

        /// <summary>
        /// Linear search, in the dictionary's enumeration order, for the first entry with a
        /// matching SymbolValue; '\0' means none matched.
        /// </summary>
        protected char GetSymbolByValue(int checkValue)
        {
            foreach (KeyValuePair<char, OptionsEditor> de in this.colorID)
            {
                if (de.Value.SymbolValue == checkValue)
                    return de.Value.Symbol;
            }
            return '\0';
        }

        protected internal virtual char[] GetCheckSumSymbols()
        {
            return null;
        }

        /// <summary>
        /// A start or stop symbol of '\0', or showStartStopCharacters false, leaves that end out.
        /// Check symbols are encoded whenever GetCheckSumSymbols returns any, whatever showCheckSum
        /// says.
        /// </summary>
        protected virtual string GetBarcodeSymbols()
        {
            char[] checkSumSymbols = null;
            string checkSum = "";
            checkSumSymbols = this.GetCheckSumSymbols();

            if (checkSumSymbols != null)
            {
                for (int i = 0; i < checkSumSymbols.Length; i++)
                {
                    checkSum += checkSumSymbols[i];
                }
            }

            string leftChar = this.startSymbol == 0 || !this.showStartStopCharacters ? "" : new string(this.startSymbol, 1);
            string rightChar = this.stopSymbol == 0 || !this.showStartStopCharacters ? "" : new string(this.stopSymbol, 1);
            string symbols = leftChar + this.GetDataToEncode(data) + checkSum + rightChar;
            return symbols;
        }

        /// <summary>
        /// The shown text is the raw data, without start, stop or GetDataToEncode changes; check
        /// symbols are added only when showCheckSum is true.
        /// </summary>
        protected virtual string GetBarcodeText()
        {
            string text = this.data;
            
            char[] checkSumSymbols = this.GetCheckSumSymbols();

            if (this.showCheckSum && checkSumSymbols != null)
            {
                for (int i = 0; i < checkSumSymbols.Length; i++)
                {
                    text += checkSumSymbols[i];
                }
            }
            return text;
        }

        /// <summary>
        /// Hook for encoding data differently from how it is shown; the base returns it unchanged.
        /// </summary>
        protected virtual string GetDataToEncode(string originalData)
        {
            return originalData;
        }
    }
}
