/*
 * A subclass of OptionsEditor whose width depends only on the inherited timerCount array and never
 * on the ratio passed in.
 */
namespace Mivoza.Pdf.Pcl
{
    internal class SolutionStack : OptionsEditor
    {
        internal SolutionStack()
        {
        }

        internal SolutionStack(char symbol, int value, byte[] widths)
            : base(symbol, value, widths)
        {
        }

        internal override double ComputeWidth(double ratio)
        {
            double width = 0.0;

            // The width is twice the element count less one, so three elements give 5; a null
            // array gives 0.
            if (this.timerCount != null)
                width = 2 * this.timerCount.Length - 1;

            return width;
        }
    }

}
