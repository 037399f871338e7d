namespace Mivoza.Pdf.Pcl
{
    //the internal class for the size - solution mapping of Data Matrix
    internal class DataMatrixSymbolSize
    {
        private int mRows;                      //the rows count
        private int mColumns;                      //the column count
        private int mHorizontalRegions;
        private int mVerticalRegions;
        private int mIRows;
        private int mIColumns;
        private int mDataCapacity;//store the symbol Data Capacity
        private int mErrorCapacity;

        /// <summary>
        /// c is stored as the horizontal region count and r as the vertical one. iRows and iCols
        /// are kept as given.
        /// </summary>
        internal DataMatrixSymbolSize(int rows, int columns, int c, int r, int iRows, int iCols, int capacity, int errorCap)
        {
            mRows = rows;
            mColumns = columns;
            mHorizontalRegions = c;
            mVerticalRegions = r;

            mIRows = iRows;
            mIColumns = iCols;

            mDataCapacity = capacity;
            mErrorCapacity = errorCap;
        }

        internal int Rows                 //the rows count
        {
            get { return mRows; }
        }

        internal int Columns                     //the column count
        {
            get { return mColumns; }
        }

        internal int RegionHeight         //the Data Region Height count for rectangler symbol
        {
            // Two modules per region are taken off before dividing, e.g. 36 rows in 2 regions
            // gives (36 - 4) / 2 = 16. A region count of 0 throws DivideByZeroException.
            get { return (mRows - 2 * mVerticalRegions) / mVerticalRegions; }
        }

        internal int RegionWidth         //the Data Region width count for rectangler symbol
        {
            get { return (mColumns - 2 * mHorizontalRegions) / mHorizontalRegions; }
        }

        internal int HorizontalRegions
        {
            get { return mHorizontalRegions; }
        }

        internal int VerticalRegions
        {
            get { return mVerticalRegions; }
        }

        internal int MappingRows
        {
            // This is the data-only height with region borders removed, e.g. 16 * 2 = 32 for 36
            // rows. Integer division makes it round down.
            get { return RegionHeight * mVerticalRegions; }
        }

        internal int MappingColumns
        {
            get { return RegionWidth * mHorizontalRegions; }
        }

        internal int IRows
        {
            get { return mIRows; }
        }

        internal int IColumns
        {
            get { return mIColumns; }
        }

        internal int DataCapacity
        {
            get { return mDataCapacity; }
        }

        internal int ErrorCapacity
        {
            get { return mErrorCapacity; }
        }
    }
}
