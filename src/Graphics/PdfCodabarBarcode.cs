/*
 * Defines Codabar: Initialize wraps the data in start 'A' and stop 'B' and fills colorID with
 * seven-element patterns, four bars and three spaces, in narrow (1) and wide (2) modules.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfCodabarBarcode : Pdf1DBarcode
    {
        public PdfCodabarBarcode()
            : base()
        {
        }

        /// <summary>
        /// The base parameterless constructor still runs implicitly, so Initialize has filled the
        /// table before Data is set.
        /// </summary>
        public PdfCodabarBarcode(string data)
        {
            this.Data = data;
        }

        protected override void Initialize()
        {
            this.startSymbol = 'A';
            this.stopSymbol = 'B';
            allowedSymbols = XmlFileSite.SaveToolbox(231317);
            // Every SymbolValue is 0, and GetCheckSumSymbols is not overridden, so no check
            // symbols are added; the table serves only for drawing and width.
            colorID['0'] = new OptionsEditor('0', 0, new byte[]{ 1, 1, 1, 1, 1, 2, 2 });
            colorID['1'] = new OptionsEditor('1', 0, new byte[]{ 1, 1, 1, 1, 2, 2, 1 }); 
            colorID['2'] = new OptionsEditor('2', 0, new byte[] { 1, 1, 1, 2, 1, 1, 2 });
            colorID['3'] = new OptionsEditor('3', 0, new byte[] { 2, 2, 1, 1, 1, 1, 1 });
            colorID['4'] = new OptionsEditor('4', 0, new byte[] { 1, 1, 2, 1, 1, 2, 1 });
            colorID['5'] = new OptionsEditor('5', 0, new byte[] { 2, 1, 1, 1, 1, 2, 1 });
            colorID['6'] = new OptionsEditor('6', 0, new byte[] { 1, 2, 1, 1, 1, 1, 2 });
            colorID['7'] = new OptionsEditor('7', 0, new byte[] { 1, 2, 1, 1, 2, 1, 1 });
            colorID['8'] = new OptionsEditor('8', 0, new byte[] { 1, 2, 2, 1, 1, 1, 1 });
            colorID['9'] = new OptionsEditor('9', 0, new byte[] { 2, 1, 1, 2, 1, 1, 1 });
            colorID['-'] = new OptionsEditor('-', 0, new byte[] { 1, 1, 1, 2, 2, 1, 1 });
            colorID['$'] = new OptionsEditor('$', 0, new byte[] { 1, 1, 2, 2, 1, 1, 1 });
            colorID[':'] = new OptionsEditor(':', 0, new byte[] { 2, 1, 1, 1, 2, 1, 2 });
            colorID['/'] = new OptionsEditor('/', 0, new byte[] { 2, 1, 2, 1, 1, 1, 2 });
            colorID['.'] = new OptionsEditor('.', 0, new byte[] { 2, 1, 2, 1, 2, 1, 1 });
            colorID['+'] = new OptionsEditor('+', 0, new byte[] { 1, 1, 2, 1, 2, 1, 2 });
            colorID['A'] = new OptionsEditor('A', 0, new byte[] { 1, 1, 2, 2, 1, 2, 1 });
            colorID['B'] = new OptionsEditor('B', 0, new byte[] { 1, 2, 1, 2, 1, 1, 2 });
        }
    }
}
