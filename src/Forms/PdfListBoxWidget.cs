/*
 * Builds the normal appearance stream of a list box widget. It sizes the appearance to the widget
 * rectangle, swapping width and height for quarter-turn rotations, then paints the background and
 * border and clips to the area inside the border. With a font set, it registers that font in both
 * the field's resources and the appearance resources, stores a default appearance string,
 * highlights the selected item and writes one text line per shown item. The window of shown items
 * is chosen so the selected item stays on screen. Once the appearance is created, its graphics are
 * compressed and closed on both return paths.
 */
using System;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Text;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// Represents the list box field widget.
    /// </summary>
    public class PdfListBoxWidget : PdfFieldWidget
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfListBoxWidget"/> class.
        /// </summary>
        public PdfListBoxWidget()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfListBoxWidget"/> class.
        /// </summary>
        /// <param name="optionsSet">The options set.</param>
        internal PdfListBoxWidget(PdfCosDictionary optionsSet) : base(optionsSet)
        {
        }

        /// <summary>
        /// Gets the format network.
        /// </summary>
        /// <value>The format network.</value>
        internal PdfListBoxField ListBoxField
        {
            // Yields null when the underlying field is not a list box field.
            get { return Field as PdfListBoxField; }
        }

        /// <summary>
        /// Copies the queue.
        /// </summary>
        internal override void BuildAppearance()
        {
            // An empty rectangle returns before any new appearance is built.
            if (Rectangle.IsEmpty)
	            return;

            PdfStandardRectangle dimensions = base.Rectangle;
            int rotation = Rotation;

            var width = dimensions.Width;
            var height = dimensions.Height;

            // Only these four angles swap the sides. For example, a 100 by 20 rectangle with
            // rotation 90 gets a 20 by 100 appearance, while 180 or any other value keeps 100 by
            // 20.
            switch (rotation)
            {
                case 90:
                case 270:
                case -90:
                case -270:

                    var temp = width;
                    
                    width = height;
                    height = temp;
                    break;
            }

            base.NormalAppearance = new PdfAnnotationAppearance(width, height);
            base.NormalAppearance.Graphics.ClearContent();
            PdfCosArray matrix = GetRotationMatrix();
            appearance.ContentStreamContainer[PdfNames.Matrix] = matrix;

            DrawBackground(appearance);

            // The four returned values act as insets. The first two offset the clip origin; the
            // first and third are taken off the width, and the second and fourth off the height.
            double[] stateCount = DrawBorder(appearance, false);

            PaneAttribute.ExtractProcess(appearance.Graphics.ContentStream.InternalStream, stateCount[0], stateCount[1],
                width - stateCount[0] - stateCount[2], height - stateCount[1] - stateCount[3], 0);

            PaneAttribute.ClipNonZero(appearance.Graphics.ContentStream.InternalStream);

	        // Without a font only the background and border are kept; resources, the default
	        // appearance and item text are skipped.
	        if (Font == null)
            {
                appearance.Graphics.CompressAndClose();
                return;
            }

            var dr = AddPackage[PdfNames.DR] as PdfCosDictionary;

            if (dr == null)
            {
                dr = new PdfCosDictionary();

                AddPackage[PdfNames.DR] = dr;
            }

            // A new font dictionary replaces any existing one under the DR entry, so only this
            // widget's font remains listed there.
            var dict = new PdfCosDictionary();

            dr[PdfNames.Font] = dict;

            dict[Font.ProcessDomain] = Font.FontDictionary;

            string daString = BuildDefaultAppearance(Font, TextColor);

            AddPackage[PdfNames.DA] = new PdfCosString(daString);

            var rs = appearance.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

            if (rs == null)
            {
                rs = new PdfCosDictionary();

                appearance.ContentStreamContainer[PdfNames.Resources] = rs;
            }

            var fd = rs[PdfNames.Font] as PdfCosDictionary;

            if (fd == null)
            {
                fd = new PdfCosDictionary();

                rs[PdfNames.Font] = fd;
            }

            fd[Font.ProcessDomain] = Font.FontDictionary;

            var ps = new PdfCosArray();

            ps.Add(PdfNames.PDF);
            ps.Add(PdfNames.Text);
            ps.Add(PdfNames.ImageC);
            ps.Add(PdfNames.ImageB);
            ps.Add(PdfNames.ImageI);

            rs[PdfNames.ProcSet] = ps;

            double lineSpacingMultiple = 1.2f;

            double lineHeight = Font.Size * lineSpacingMultiple;

            // The first baseline sits one font size below the top inset; if the box is shorter
            // than that, the offset falls back to 1.
            double initialVerticalOffset = height - stateCount[3] - Font.Size;

	        if (initialVerticalOffset < 0)
		        initialVerticalOffset = 1;

            // Truncated count of whole lines fitting between the bottom and top insets. For
            // example, height 100, insets 1 and 1 and font size 10 give a line height of 12 and
            // 98/12 = 8 lines.
            int visibleItemsCount = (int) ((height - stateCount[1] - stateCount[3])/lineHeight);

            int startIndex = 0;

            int endIndex = ListBoxField.Items.Count - 1;

            // With 20 items and 8 lines, selected index 12 shows items 5 to 12, so the selection
            // is the last line; no selection or index 3 shows items 0 to 7.
            if (visibleItemsCount < ListBoxField.Items.Count)
            {
                if (ListBoxField.SelectedIndex != -1 && ListBoxField.SelectedIndex >= visibleItemsCount)
                {
                    endIndex = ListBoxField.SelectedIndex;

                    startIndex = endIndex - visibleItemsCount + 1;
                }

                else
                {
                    endIndex = visibleItemsCount - 1;
                }
            }

            TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(226283));

	        if (ListBoxField.SelectedIndex != -1)
	        {
		        // Row of the selection within the shown window. For example, selected 7 with start
		        // 5 is row 2, and with height 100, top inset 1 and line height 12 the bar's bottom
		        // is 100 - 2 - 12 - 2*12 = 62.
		        int scrollbarOffset = ListBoxField.SelectedIndex - startIndex;

		        double topOffset = height - stateCount[3]*2 - lineHeight;

		        double selectionTop = topOffset - scrollbarOffset*lineHeight;

		        PdfBrush selectionBrush = new PdfBrush(new PdfRgbColor((byte)0, (byte)0, (byte)224));
		        // The highlight spans the full appearance width, not just the area inside the
		        // border.
		        appearance.Graphics.DrawRectangle(selectionBrush, 0, selectionTop, width, lineHeight);
	        }

            TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(33344));

            string daFontString = BuildDefaultAppearance(Font, TextColor);

            TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, daFontString);

            TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(3233));

            double verticalOffset = initialVerticalOffset;

            // Text starts at twice the first inset, with a minimum of 2; for example, inset 3
            // gives 6 and no inset gives 2.
            double horizontalOffset = Math.Max(stateCount[0] * 2, 2);

            for (int i = startIndex; i <= endIndex; i++)
            {
                TreeNodeSerializer.WriteNumbers(appearance.Graphics.ContentStream.InternalStream, horizontalOffset, verticalOffset);

                TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11653));

                var content = Font.EncodeStringOperand(ListBoxField.Items[i].Name);

                appearance.Graphics.ContentStream.InternalStream.Write(content, 0, content.Length);

                TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11660));

                // Only the first written pair uses the computed start; each later pair is 0 and
                // minus one line height, for example -12 for a 10-point font.
                horizontalOffset = 0;

                verticalOffset = -Font.Size*lineSpacingMultiple;
            }

            TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11669));

            appearance.Graphics.CompressAndClose();
        }
    }
}
