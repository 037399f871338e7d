using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Barcodes
{
    public class Code128Tests
    {
        [Fact]
        public void SetBCheckSymbolIsTheWeightedSumModulo103()
        {
            // Start B 104 + W 55*1 + i 73*2 + k 75*3 + i 73*4 = 822; 822 mod 103 = 101, the set B
            // symbol that switches to set A, drawn 3 1 1 1 4 1.
            PdfCode128BBarcode barcode = BarcodeTestFactory.Create<PdfCode128BBarcode>("Wiki");

            char check = barcode.GetCheckSumSymbols()[0];

            Assert.Equal(101, barcode.SymbolTable[check].SymbolValue);
            Assert.Equal(new byte[] { 3, 1, 1, 1, 4, 1 }, barcode.SymbolTable[check].ModuleWidths);
            Assert.False(barcode.ValidateData("\u0001"));
        }

        [Fact]
        public void Ean128StartsWithFnc1AheadOfTheIdentifier()
        {
            // Start B 104 + FNC1 102*1 + '0' 16*2 + '1' 17*3 + '1' 17*4 + '2' 18*5 + '3' 19*6 = 561;
            // 561 mod 103 = 46, 'N'.
            PdfEan128Barcode barcode = BarcodeTestFactory.Create<PdfEan128Barcode>("123");
            barcode.ApplicationIdentifier = "01";

            // The start and stop symbols are left out here: the constructor, not run, turns them on.
            Assert.Equal("\u00f001123N", BarcodeTestFactory.Call(barcode, "GetBarcodeSymbols"));
        }

        [Fact]
        public void DataConstructorRunsTheDefaultConstructorFirst()
        {
            // The default constructor sets the quiet zones and the mixed mode that the check
            // symbol needs. The constructors reach the hidden strings through the default font,
            // so the chain is read from the IL: ldarg.0, then call with the constructor's token.
            Type type = typeof(PdfCode128Barcode);
            byte[] il = type.GetConstructor(new[] { typeof(string) }).GetMethodBody().GetILAsByteArray();

            Assert.Equal(new byte[] { 0x02, 0x28 }, il[..2]);
            Assert.Equal(type.GetConstructor(Type.EmptyTypes), type.Module.ResolveMethod(BitConverter.ToInt32(il, 2)));
        }

        [Fact]
        public void Sscc18DrawsItsIdentifierAndCheckDigitInSetCPairsAfterFnc1()
        {
            // GS1's example 10614141234567890 has check digit 8, so the pairs are 00 10 61 41 41
            // 23 45 67 89 08. Check: 105 + FNC1 102*1 + 0*2 + 10*3 + 61*4 + 41*5 + 41*6 + 23*7 +
            // 45*8 + 67*9 + 89*10 + 8*11 = 3034, mod 103 = 47, '/'.
            PdfSscc18Barcode barcode = SetC<PdfSscc18Barcode>("10614141234567890");

            // The start and stop symbols are left out here: the constructor, not run, turns them on.
            Assert.Equal("\u00f0\u0000\u000a=))\u0017-CY\u0008/", BarcodeTestFactory.Call(barcode, "GetBarcodeSymbols"));
        }

        [Fact]
        public void UspsPicTextOfTwentyOneDigitsIsGroupedInFours()
        {
            // 9*3 + 4*1 + 1*3 = 34, so the check digit is 6 and the 22 characters show as five
            // groups of four and a pair.
            PdfUspsPicBarcode barcode = SetC<PdfUspsPicBarcode>("940010000000000000000");

            Assert.Equal("9400 1000 0000 0000 0000 06", BarcodeTestFactory.Call(barcode, "GetBarcodeText"));
        }

        /// <summary>
        /// Set C's Initialize reads a hidden string, so its table is laid here as it lays it: the
        /// pairs 00 to 99 under the characters of those codes, FNC1 under 'ð' and start C under
        /// 'þ'.
        /// </summary>
        private static T SetC<T>(string data) where T : PdfCode128CBarcode
        {
            T barcode = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            barcode.SymbolTable = new Dictionary<char, OptionsEditor>();
            for (int value = 0; value < 100; value++)
            {
                barcode.SymbolTable[(char)value] = new Pdf1DBarcodeSymbol((char)value, value, new byte[6]);
            }
            barcode.SymbolTable['\u00f0'] = new Pdf1DBarcodeSymbol('\u00f0', 102, new byte[6]);
            barcode.SymbolTable['\u00fe'] = new Pdf1DBarcodeSymbol('\u00fe', 105, new byte[6]);
            barcode.StartSymbol = '\u00fe';
            barcode.DisableTemplate = "0123456789";
            barcode.EnableCheckSum = true;
            barcode.Data = data;
            return barcode;
        }
    }
}
