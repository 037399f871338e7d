/*
 * A rectangle stored as a four-number COS array, llx lly urx ury, which every property reads or
 * writes directly. The internal array constructor adopts an existing array, so edits show up
 * wherever that array is referenced. The array-based constructors reorder each axis so that
 * lower-left is not above or right of upper-right, but the later setters do not reorder. Width and
 * Height are derived from the corners.
 */
using System;
using System.Globalization;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfStandardRectangle
    {
        #region Constructors / Destructor...

        /// <summary>
        /// Initializes a new instance of the PdfStandardRectangle class.
        /// </summary>
        public PdfStandardRectangle()
        {
            // Four zeros make IsEmpty true until the corners are set.
            coordinates = new PdfCosArray(new double[] { 0, 0, 0, 0 });
        }

        /// <summary>
        /// Initializes a new instance of the PdfStandardRectangle class.
        /// </summary>
        public PdfStandardRectangle(double llx, double lly, double urx, double ury)
            : this(new double[] { llx, lly, urx, ury })
        {
        }

        /// <summary>
        /// Initializes a new instance of the PdfStandardRectangle class.
        /// </summary>
        public PdfStandardRectangle(PdfPoint ll, PdfPoint ur)
            : this()
        {
            // This path goes through this(), not the normalizing constructor, so LL (10, 10) with
            // UR (0, 0) stays inverted and gives a Width of -10.
            LL = ll;
            UR = ur;
        }

        internal PdfStandardRectangle(PdfCosArray cosArray)
        {
            // These values are used only for the comparisons. The swaps move the COS objects
            // themselves within the array.
            double[] array = cosArray.ListCommand();

            // The swap is made in the passed array itself, so the array it came from is normalized
            // too: [100 50 0 0] becomes [0 0 100 50].
            if (array[0] > array[2])
            {
                PdfCosObject t = cosArray[0];
                cosArray[0] = cosArray[2];
                cosArray[2] = t;
            }

            if (array[1] > array[3])
            {
                PdfCosObject t = cosArray[1];
                cosArray[1] = cosArray[3];
                cosArray[3] = t;
            }

            this.coordinates = cosArray;
        }

        internal PdfStandardRectangle(double[] values)
        {
            // The swap is made in the caller's array. The public four-value constructor passes a
            // new array, so its callers see no change.
            if (values[0] > values[2])
            {
                double t = values[0];
                values[0] = values[2];
                values[2] = t;
            }

            if (values[1] > values[3])
            {
                double t = values[1];
                values[1] = values[3];
                values[3] = t;
            }

            this.coordinates = new PdfCosArray(values);
        }

        #endregion

        #region Internal Properties...

        internal PdfCosArray Coordinates
        {
            get
            {
                return coordinates;
            }

            // Replaces the backing array without any reordering.
            set
            {
                coordinates = value;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the lower left x (first element).
        /// </summary>
        public double LLX
        {
            get
            {
                return coordinates.GetElementAsNumber(0);
            }

            internal set
            {
                // Writes only LLX and leaves URX in place, so Width changes by the opposite
                // amount.
                coordinates[0] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets the lower left y (second element).
        /// </summary>
        public double LLY
        {
            get
            {
                return coordinates.GetElementAsNumber(1);
            }

            internal set
            {
                coordinates[1] = new PdfCosNumber(value);
            }
        }

        public PdfPoint LL
        {
            get
            {
                // Builds a new point on each call, so changing the result does not move the
                // corner.
                return new PdfPoint(coordinates.GetElementAsNumber(0), coordinates.GetElementAsNumber(1));
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("LL");
                }

                coordinates[0] = new PdfCosNumber(value.X);
                coordinates[1] = new PdfCosNumber(value.Y);
            }
        }

        /// <summary>
        ///  Gets or sets the upper right x (third element).
        /// </summary>
        public double URX
        {
            get
            {
                return coordinates.GetElementAsNumber(2);
            }

            internal set
            {
                coordinates[2] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets the upper right y (fourth element).
        /// </summary>
        public double URY
        {
            get
            {
                return coordinates.GetElementAsNumber(3);
            }

            internal set
            {
                coordinates[3] = new PdfCosNumber(value);
            }
        }

        public PdfPoint UR
        {
            get
            {
                return new PdfPoint(coordinates.GetElementAsNumber(2), coordinates.GetElementAsNumber(3));
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("UR");
                }

                coordinates[2] = new PdfCosNumber(value.X);
                coordinates[3] = new PdfCosNumber(value.Y);
            }
        }

        /// <summary>
        /// Gets the rectangle width.
        /// </summary>
        public double Width
        {
            get
            {
                // For [10 20 110 70] this gives 110 - 10 = 100. An inverted rectangle gives a
                // negative width.
                return URX - LLX;
            }

            internal set
            {
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException("Width");
                }

                // LLX stays fixed and URX moves: with LLX 10 and a width of 50, URX becomes 60.
                URX = LLX + value;
            }
        }

        /// <summary>
        /// Gets the rectangle height.
        /// </summary>
        public double Height
        {
            get
            {
                return URY - LLY;
            }

            internal set
            {
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException("Height");
                }


                // LLY stays fixed and URY moves, as Width does for x.
                URY = LLY + value;
            }
        }

        #region Overrides...

        /// <summary>
        /// Converts PdfStandardRectangle to the string.
        /// </summary>
        public override string ToString()
        {
            // The invariant culture keeps '.' as the decimal separator in every value.
            return String.Format(CultureInfo.InvariantCulture, "LLX: {0}, LLY: {1}, URX: {2}, URY: {3}, Width: {4}, Height: {5}", LLX, LLY, URX, URY, Width, Height);
        }

        #endregion

        #region Internal Methods...

        internal double[] ToArray()
        {
            // Returns the current values of the coordinate array.
            return coordinates.ListCommand();
        }

        #endregion

        #region Internal Properties...

        internal bool IsEmpty
        {
            get
            {
                // A zero-sized rectangle at a nonzero position, such as [5 5 5 5], does not count
                // as empty.
                return coordinates == null || (LLX == 0 && LLY == 0 && URX == 0 && URY == 0);
            }
        }

        #endregion

        #region Internal Methods...

        internal PdfPoint[] MapPoints(PdfPoint[] points)
        {
            // The corners are read at each call, so the corners used are the rectangle's current
            // ones.
            PdfPoint[] v = new PdfPoint[] { new PdfPoint(LLX, LLY), new PdfPoint(URX, URY) };
            return PaneAttribute.ClipPolygon(v, points);
        }

        #endregion

        #region Private Fields...

        private PdfCosArray coordinates;

        #endregion
    }
}
