using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The renderer a barcode draws its bars, modules and text through, under the names the
    /// barcode classes call.
    /// </summary>
    internal class DeploymentSite : BarcodeRenderer
    {
        /// <summary>
        /// Gets or sets the graphics the barcode is drawn on.
        /// </summary>
        internal PdfGraphics TargetGraphics
        {
            get { return this.Graphics; }
            set { this.Graphics = value; }
        }

        /// <summary>
        /// Fills a rectangle with the specified color.
        /// </summary>
        internal void FillRectangle(double x, double y, double width, double height, PdfColor color)
        {
            this.DrawRectangle(x, y, width, height, color);
        }

        /// <summary>
        /// Draws the barcode text centered over the specified area.
        /// </summary>
        internal void DrawBarcodeText(string text, PdfFont font, double x, double y, double width, double height, double moduleSize, PdfStringVerticalAlign heightAlign, PdfColor textColor, PdfColor bgColor)
        {
            this.DrawText(text, font, x, y, width, height, moduleSize, heightAlign, textColor, bgColor);
        }

        /// <summary>
        /// Draws the barcode text with the specified horizontal alignment over the specified area.
        /// </summary>
        internal void DrawBarcodeText(string text, PdfFont font, double x, double y, double width, double height, double moduleSize, PdfStringHorizontalAlign widthAlign, PdfStringVerticalAlign heightAlign, PdfColor textColor, PdfColor bgColor)
        {
            this.DrawText(text, font, x, y, width, height, moduleSize, widthAlign, heightAlign, textColor, bgColor);
        }
    }
}
