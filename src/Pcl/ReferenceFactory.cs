namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// One Data Matrix symbol size: its rows and columns, its data regions, its data and error
    /// correction capacity and its interleaved blocks.
    /// </summary>
    internal class ReferenceFactory : DataMatrixSymbolSize
    {
        /// <summary>
        /// Initializes a new instance of the ReferenceFactory class.
        /// </summary>
        /// <param name="rows">The rows of the symbol.</param>
        /// <param name="columns">The columns of the symbol.</param>
        /// <param name="horizontalRegions">The data regions side by side.</param>
        /// <param name="verticalRegions">The data regions one above the other.</param>
        /// <param name="dataCapacity">The data codewords the symbol holds.</param>
        /// <param name="errorCapacity">The error correction codewords of the symbol.</param>
        /// <param name="blocks">The interleaved blocks.</param>
        /// <param name="blockData">The data codewords of one block.</param>
        internal ReferenceFactory(int rows, int columns, int horizontalRegions, int verticalRegions, int dataCapacity, int errorCapacity, int blocks, int blockData)
            : base(rows, columns, horizontalRegions, verticalRegions, blocks, blockData, dataCapacity, errorCapacity)
        {
        }

        /// <summary>
        /// Gets the rows of the symbol.
        /// </summary>
        internal int SymbolRows
        {
            get { return this.Rows; }
        }

        /// <summary>
        /// Gets the columns of the symbol.
        /// </summary>
        internal int SymbolColumns
        {
            get { return this.Columns; }
        }

        /// <summary>
        /// Gets the data regions side by side.
        /// </summary>
        internal int HorizontalRegionCount
        {
            get { return this.HorizontalRegions; }
        }

        /// <summary>
        /// Gets the data regions one above the other.
        /// </summary>
        internal int VerticalRegionCount
        {
            get { return this.VerticalRegions; }
        }

        /// <summary>
        /// Gets the columns of one data region.
        /// </summary>
        internal int RegionColumns
        {
            get { return this.RegionWidth; }
        }

        /// <summary>
        /// Gets the rows of one data region.
        /// </summary>
        internal int RegionRows
        {
            get { return this.RegionHeight; }
        }

        /// <summary>
        /// Gets the rows of the mapping matrix, the data regions without their finder lines.
        /// </summary>
        internal int MappingMatrixRows
        {
            get { return this.MappingRows; }
        }

        /// <summary>
        /// Gets the columns of the mapping matrix.
        /// </summary>
        internal int MappingMatrixColumns
        {
            get { return this.MappingColumns; }
        }

        /// <summary>
        /// Gets the data codewords the symbol holds.
        /// </summary>
        internal int DataCodewordCount
        {
            get { return this.DataCapacity; }
        }

        /// <summary>
        /// Gets the error correction codewords of the symbol.
        /// </summary>
        internal int ErrorCodewordCount
        {
            get { return this.ErrorCapacity; }
        }

        /// <summary>
        /// Gets the interleaved blocks.
        /// </summary>
        internal int SplitCommand
        {
            get { return this.IRows; }
        }

        /// <summary>
        /// Gets the data codewords of one block.
        /// </summary>
        internal int BlockDataCodewordCount
        {
            get { return this.IColumns; }
        }
    }
}
