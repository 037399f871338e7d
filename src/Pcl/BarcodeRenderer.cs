/*
 * Draws barcode parts onto the PdfGraphics given through Graphics, which must be set before any
 * draw call. Lines use a 0.3-wide pen, and rectangles are filled without an outline. Text is
 * anchored at the cell's midpoint over a one-module background strip.
 */
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    //draws the barcode elements on a graphics object
    internal class BarcodeRenderer
    {
        PdfGraphics mGraphics;

        internal BarcodeRenderer()
        {
        }

        //the graphics to show up the bar
        internal PdfGraphics Graphics
        {
            get { return mGraphics; }
            set { mGraphics = value; }
        }

        //draw line function
        internal void DrawLine(double x1, double x2, double y1, double y2, PdfColor color)
        {
            PdfPen pen = new PdfPen(color, 0.3f);
            mGraphics.DrawLine(pen, x1, x2, y1, y2);
        }

        //draw rect function
        internal void DrawRectangle(double x, double y, double width, double height, PdfColor color)
        {
            // A zero-width rectangle returns early, before a brush is created or anything is
            // drawn.
            if (width == 0)
            {
                return;
            }
            PdfBrush brush = new PdfBrush(color);
            mGraphics.DrawRectangle(null, brush, x, y, width, height, 0);
        }

        internal void DrawText(string text, PdfFont font, double x, double y, double width, double height, double moduleSize, PdfStringVerticalAlign heightAlign, PdfColor textColor, PdfColor bgColor)
        {
            // Overload that fixes the horizontal alignment to centre.
            DrawText(text, font, x, y, width, height, moduleSize, PdfStringHorizontalAlign.Center, heightAlign, textColor, bgColor);
        }

        internal void DrawText(string text, PdfFont font, double x, double y, double width, double height, double moduleSize, PdfStringHorizontalAlign widthAlign, PdfStringVerticalAlign heightAlign, PdfColor textColor, PdfColor bgColor)
        {
            PdfBrush textBrush = new PdfBrush(textColor);
            // With no background colour, this brush stays null and is passed unchanged to the
            // strip rectangles below.
            PdfBrush bgBrush = null;
            if (bgColor != null)
                bgBrush = new PdfBrush(bgColor);

            double fontSize = font.Size;
            PdfStringAppearanceOptions appearanceOptions = new PdfStringAppearanceOptions(font, null, textBrush);
            PdfStringLayoutOptions layoutOptions = new PdfStringLayoutOptions();
            layoutOptions.HorizontalAlign = PdfStringHorizontalAlign.Center;
            layoutOptions.VerticalAlign = heightAlign;
            layoutOptions.HorizontalAlign = widthAlign;
            // The text anchor is the cell's horizontal midpoint: with x = 10 and width = 20 it is
            // 20.
            layoutOptions.X = x + width / 2;

            if (heightAlign == PdfStringVerticalAlign.Top)
            {
                // For top text, the strip is one module wide and one font size tall, centred on
                // the cell's top edge.
                mGraphics.DrawRectangle(null, bgBrush, x + width / 2 - moduleSize / 2, y, moduleSize, fontSize, 0);
                layoutOptions.Y = y;
            }

            if (heightAlign == PdfStringVerticalAlign.Bottom)
            {
                mGraphics.DrawRectangle(null, bgBrush, x + width / 2 - moduleSize / 2, y + height - fontSize, moduleSize, fontSize, 0);
                // Bottom text sits a tenth of the font size above the cell's bottom. For y = 0,
                // height = 50 and size 10, Y is 49 and the strip spans 40 to 50.
                layoutOptions.Y = y + height - fontSize * 0.1;
            }

            mGraphics.DrawString(text, appearanceOptions, layoutOptions);


        }
    }
}
