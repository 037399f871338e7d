/*
 * Integer codes for PNG chunk types, each holding the four type letters named beside it as one
 * 32-bit value.
 */
namespace Mivoza.Pdf.Pcl
{
    internal class PngChunkTypes
    {
        internal const int ImageHeader = 1229472850; // IHDR
        internal const int Palette = 1347179589; // PLTE
        internal const int ImageData = 1229209940; // IDAT
        internal const int ImageEnd = 1229278788; // IEND
        internal const int Transparency = 1951551059; // tRNS
    }
}
