/*
 * Holds one barcode table entry: a character, its numeric value for check-sum arithmetic, and its
 * alternating bar and space widths in modules. ComputeWidth totals those widths.
 */
namespace Mivoza.Pdf.Pcl
{
    internal class OptionsEditor
    {
        protected char optionsSet;

        protected int managerInstance;

        protected byte[] timerCount;

        internal OptionsEditor()
        {
        }

        internal OptionsEditor(char symbol, int value, byte[] widths)
        {
            this.optionsSet = symbol;
            this.managerInstance = value;
            this.timerCount = widths;
        }

        internal char Symbol
        {
            get
            {
                return optionsSet;
            }
            set
            {
                optionsSet = value;
            }
        }

        internal int SymbolValue
        {
            get
            {
                return managerInstance;
            }
            set
            {
                managerInstance = value;
            }
        }

        internal byte[] ModuleWidths
        {
            get
            {
                return timerCount;
            }
            set
            {
                timerCount = value;
            }
        }

        /// <summary>
        /// Ratio 1 sums the widths. Any other ratio counts each element above 1 as ratio modules
        /// and every other element as 1. For {1,1,2,2,1}, ratio 1 gives 7 and ratio 3 gives 9. Null
        /// widths give 0.
        /// </summary>
        internal virtual double ComputeWidth(double ratio)
        {
            double width = 0.0;
            double unit = 1.0;

            if (this.timerCount != null)
            {
                if (ratio == 1.0)
                {
                    for (int inx = 0; inx < this.timerCount.Length; inx++)
                    {
                        width += this.timerCount[inx];
                    }
                }
                else
                {
                    for (int inx = 0; inx < this.timerCount.Length; inx++)
                    {
                        if (this.timerCount[inx] > 1)
                            width += ratio * unit;
                        else
                            width += unit;
                    }
                }
            }
            return width;
        }
    }

}
