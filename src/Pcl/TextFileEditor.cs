namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Places the codeword bits of a Data Matrix symbol in its mapping matrix.
    /// </summary>
    internal class TextFileEditor : DataMatrixModulePlacement
    {
        /// <summary>
        /// Returns the mapping matrix row by row: 0 is a light module, 1 a fixed dark module, and
        /// 10 * codeword + bit (codeword counted from 1, bit 1 the most significant) a data bit.
        /// </summary>
        /// <param name="rows">The number of mapping rows.</param>
        /// <param name="columns">The number of mapping columns.</param>
        /// <returns>The mapping matrix.</returns>
        internal int[] BuildMappingMatrix(int rows, int columns)
        {
            return this.Place(rows, columns);
        }
    }
}
