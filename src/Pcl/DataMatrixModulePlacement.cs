/*
 * Builds the Data Matrix placement map for a mapping area of given rows and columns. Place walks
 * diagonal zigzags over the area, calling the corner routines at fixed trigger positions and
 * PlaceCodeword at each free cell. PlaceModule writes each module into the flat row-major field as
 * 10 times the codeword index plus its bit number, wrapping off-edge positions. The fields are set
 * by Place, so the helpers only work during a Place call.
 */
namespace Mivoza.Pdf.Pcl
{
    //Data Matrix module placement
    internal class DataMatrixModulePlacement
    {
        // the size of the symbol's encode matrix, initialized at Place function
        private int mRows;
        private int mColumns;

        //the generated 2D matrix to preserve the encode (binary version)
        private int[] mMatrix;

        internal DataMatrixModulePlacement()
        {
        }



        //to place one module of a codeword, wrapping around the matrix borders
        private void PlaceModule(int row, int column, int decisionValue, int triggerValue)
        {
            // A negative row wraps to the bottom and shifts the column by 4 - (rows + 4) % 8. For
            // 10 rows, row -1 becomes 9 and the column moves by -2.
            if (row < 0)
            {
                row += mRows;
                column = column + 4 - (mRows + 4) % 8;
            }

            if (column < 0)
            {
                column += mColumns;
                row = row + 4 - (mColumns + 4) % 8;
            }

            // Example: codeword 3, bit 5 stores 35. A stored 0 means the cell is free, which Place
            // checks.
            mMatrix[row * mColumns + column] = 10 * decisionValue + triggerValue;
        }

        //places the 8 modules of a standard shaped codeword
        private void PlaceCodeword(int row, int column, int decision)
        {
            // The modules fill the 3x3 block ending at (row, column), leaving out its top-right
            // cell: bits 1-2 go in row - 2, bits 3-5 in row - 1 and bits 6-8 in row.
            PlaceModule(row - 2, column - 2, decision, 1);
            PlaceModule(row - 2, column - 1, decision, 2);

            PlaceModule(row - 1, column - 2, decision, 3);
            PlaceModule(row - 1, column - 1, decision, 4);
            PlaceModule(row - 1, column, decision, 5);

            PlaceModule(row, column - 2, decision, 6);
            PlaceModule(row, column - 1, decision, 7);
            PlaceModule(row, column, decision, 8);
        }


        /// <summary>
        /// Used when the walk reaches (rows, 0): three modules go on the bottom row, then five near
        /// the top right.
        /// </summary>
        private void PlaceCornerA(int d)
        {
            PlaceModule(mRows - 1, 0, d, 1);
            PlaceModule(mRows - 1, 1, d, 2);
            PlaceModule(mRows - 1, 2, d, 3);
            PlaceModule(0, mColumns - 2, d, 4);
            PlaceModule(0, mColumns - 1, d, 5);
            PlaceModule(1, mColumns - 1, d, 6);
            PlaceModule(2, mColumns - 1, d, 7);
            PlaceModule(3, mColumns - 1, d, 8);
        }

        private void PlaceCornerB(int d)
        {
            PlaceModule(mRows - 3, 0, d, 1);
            PlaceModule(mRows - 2, 0, d, 2);
            PlaceModule(mRows - 1, 0, d, 3);
            PlaceModule(0, mColumns - 4, d, 4);
            PlaceModule(0, mColumns - 3, d, 5);
            PlaceModule(0, mColumns - 2, d, 6);
            PlaceModule(0, mColumns - 1, d, 7);
            PlaceModule(1, mColumns - 1, d, 8);
        }

        private void PlaceCornerC(int d)
        {
            // corner case when the number of columns mod 8 is 4
            PlaceModule(mRows - 3, 0, d, 1);
            PlaceModule(mRows - 2, 0, d, 2);
            PlaceModule(mRows - 1, 0, d, 3);
            PlaceModule(0, mColumns - 2, d, 4);
            PlaceModule(0, mColumns - 1, d, 5);
            PlaceModule(1, mColumns - 1, d, 6);
            PlaceModule(2, mColumns - 1, d, 7);
            PlaceModule(3, mColumns - 1, d, 8);
        }

        private void PlaceCornerD(int d)
        {
            // corner case when the number of columns mod 8 is 0
            PlaceModule(mRows - 1, 0, d, 1);
            PlaceModule(mRows - 1, mColumns - 1, d, 2);
            PlaceModule(0, mColumns - 3, d, 3);
            PlaceModule(0, mColumns - 2, d, 4);
            PlaceModule(0, mColumns - 1, d, 5);
            PlaceModule(1, mColumns - 3, d, 6);
            PlaceModule(1, mColumns - 2, d, 7);
            PlaceModule(1, mColumns - 1, d, 8);
        }

        internal int[] Place(int rows, int columns)
        {
            //initialize the matrix
            mRows = rows;
            mColumns = columns;
            mMatrix = new int[rows * columns];

            // setting the matrix with 0 value
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    mMatrix[i * columns + j] = 0;
                }
            }

            // Indices start at 1 so that 0 still marks a free cell. Each corner or codeword placed
            // takes the next index.
            int d = 1;//codeword index
            int row = 4, column = 0;//row and column value
            do
            {
                // special corner cases
                if (row == rows && column == 0)
                    PlaceCornerA(d++);

                // B and C both trigger at (rows - 2, 0). When columns % 8 is 4, columns % 4 is 0,
                // so only C fires; otherwise only B can fire.
                if (row == rows - 2 && column == 0 && (columns % 4) != 0)
                    PlaceCornerB(d++);

                if (row == rows - 2 && column == 0 && (columns % 8) == 4)
                    PlaceCornerC(d++);

                if (row == rows + 4 && column == 2 && (columns % 8) == 0)
                    PlaceCornerD(d++);


                /*--------up--and--to--right-----------*/
                do
                {
                    // Cells already taken by a corner or by wrapped modules are skipped, but the
                    // diagonal still advances.
                    if ((row < rows) && (column >= 0) && (mMatrix[(row) * columns + column] == 0))
                        PlaceCodeword(row, column, d++);
                    row -= 2;
                    column += 2;
                } while ((row >= 0) && (column < columns));

                //go to the more right-down corner 
                row += 1;
                column += 3;

                /*--------down--and--to--left-----------*/
                do
                {
                    if ((row >= 0) && (column < columns) && (mMatrix[(row) * columns + column] == 0))
                        PlaceCodeword(row, column, d++);
                    row += 2;
                    column -= 2;
                } while ((row < rows) && (column >= 0));

                //go to the more left-down corner
                row += 3;
                column += 1;//go to the next position at right

            } while (row < rows || column < columns);

            // If the bottom-right cell stays unfilled, it and the cell at (rows - 2, columns - 2)
            // are set to 1. For a 10x10 area these are indices 99 and 88.
            if (mMatrix[rows * columns - 1] == 0)
            {
                mMatrix[rows * columns - 1] = 1;
                mMatrix[rows * columns - columns - 2] = 1;
            }

            return mMatrix;
        }
    }
}
