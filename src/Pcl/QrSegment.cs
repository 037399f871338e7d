using QRCoder;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The module matrix of an encoded QR symbol, without the quiet zone QRCoder adds around it.
    /// </summary>
    internal class QrSegment
    {
        /// <summary>
        /// The width of the quiet zone in QRCoder's matrix, in modules.
        /// </summary>
        private const int QuietZone = 4;

        private QRCodeData code;

        /// <summary>
        /// Initializes a new instance of the QrSegment class from QRCoder's symbol.
        /// </summary>
        /// <param name="code">The encoded symbol.</param>
        internal QrSegment(QRCodeData code)
        {
            this.code = code;
        }

        /// <summary>
        /// Returns the number of modules across the symbol: 21 for version 1, 4 more a version.
        /// </summary>
        internal int GetWidth()
        {
            return this.code.ModuleMatrix.Count - 2 * QuietZone;
        }

        /// <summary>
        /// Returns the number of modules down the symbol, the same as across.
        /// </summary>
        internal int GetHeight()
        {
            return this.GetWidth();
        }

        /// <summary>
        /// Returns the modules row by row from the top: 0 marks a dark module, 1 a light one.
        /// </summary>
        internal sbyte[][] GetModuleArray()
        {
            int size = this.GetWidth();
            sbyte[][] modules = new sbyte[size][];
            for (int row = 0; row < size; row++)
            {
                modules[row] = new sbyte[size];
                for (int column = 0; column < size; column++)
                {
                    modules[row][column] = (sbyte)(this.code.ModuleMatrix[row + QuietZone][column + QuietZone] ? 0 : 1);
                }
            }

            return modules;
        }
    }
}
