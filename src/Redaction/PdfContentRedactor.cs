using System;
using System.Collections.Generic;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Redaction
{
    /// <summary>
    /// Legacy pdf content redactor.
    /// </summary>
    public class PdfContentRedactor
    {
        private PdfPage page;
        /// <summary>
        /// Areas and colours are parallel lists: the colour at index i paints the area at index i,
        /// and a null colour paints nothing.
        /// </summary>
        private List<PdfStandardRectangle> redactionAreas;
        private List<PdfColor> redactionColors;
        private bool isRedacting;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="page">Specifies the page to redact.</param>
        /// <remarks>
        /// Only parameterized constructor can be used.
        /// </remarks>
        public PdfContentRedactor(PdfPage page)
        {
            this.page = page;
            isRedacting = false;
            redactionAreas = new List<PdfStandardRectangle>();
            redactionColors = new List<PdfColor>();
        }

        /// <summary>
        /// Enables contents redaction mode.
        /// </summary>
        public void BeginRedaction()
        {
            isRedacting = true;
        }

        /// <summary>
        /// Applies redactions.
        /// </summary>
        public void ApplyRedaction()
        {
            // Applying is only allowed inside a redaction session that has collected at least one
            // area.
            if (!isRedacting || redactionAreas.Count == 0)
            {
                throw new InvalidOperationException(XmlFileSite.SaveToolbox(285640));
            }

            ApplyRedactions(redactionAreas, redactionColors);

            // Ending the session means the next RedactArea call clears the lists and applies at
            // once.
            isRedacting = false;
        }

        /// <summary>
        /// Redacts area.
        /// </summary>
        /// <param name="redactionArea">Specifies area to redact.</param>
        public void RedactArea(PdfVisualRectangle redactionArea)
        {
            this.RedactArea(redactionArea, null);
        }

        /// <summary>
        /// Redacts area with specified redaction color.
        /// </summary>
        /// <param name="redactionArea">Specifies area to redact.</param>
        /// <param name="redactionColor">Specifies color of redacted area.</param>
        public void RedactArea(PdfVisualRectangle redactionArea, PdfColor redactionColor)
        {
            // Outside a session, each call stands alone, so areas left from an earlier call are
            // discarded.
            if (!isRedacting)
            {
                redactionAreas.Clear();
                redactionColors.Clear();
            }

            // The visual rectangle is converted to page space, because the parser and painting
            // work with that form.
            PdfStandardRectangle area = AssemblyStack.ConvertVisualRectangleToStandardRectangle(redactionArea, page);

            redactionAreas.Add(area);
            redactionColors.Add(redactionColor);

            // Inside a session, areas only accumulate until ApplyRedaction is called.
            if (!isRedacting)
            {
                ApplyRedactions(redactionAreas, redactionColors);
            }
        }

        /// <summary>
        /// Redacts annotations.
        /// </summary>
        public void RedactAnnotations()
        {
            List<PdfStandardRectangle> areas = new List<PdfStandardRectangle>();
            List<PdfColor> colors = new List<PdfColor>();
            List<PdfRedactionAnnotation> annotations = new List<PdfRedactionAnnotation>();

            for (int annotationIndex = 0; annotationIndex < page.Annotations.Count; annotationIndex++)
            {
                PdfRedactionAnnotation annotation = page.Annotations[annotationIndex] as PdfRedactionAnnotation;

                if (annotation != null)
                {
                    areas.Add(annotation.Rectangle);
                    // A null colour means no rectangle is painted; the annotation's overlay is
                    // drawn later instead.
                    colors.Add(null);
                    annotations.Add(annotation);
                }
            }

            // Content is removed for all areas in one pass before any overlay is drawn. Drawing
            // first would let the new overlay content be redacted too.
            ApplyRedactions(areas, colors);

            for (int overlayIndex = 0; overlayIndex < annotations.Count; overlayIndex++)
            {
                PdfCosStream overlayStream = annotations[overlayIndex].BuildOverlayAppearance();
                PdfFormXObject overlay = new PdfFormXObject(overlayStream);
                PdfVisualRectangle bounds = annotations[overlayIndex].VisualRectangle;

                page.Graphics.DrawFormXObject(overlay, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
            }
        }

        /// <summary>
        /// Redacts specified annotation.
        /// </summary>
        public void RedactAnnotation(PdfRedactionAnnotation redactionAnnotation)
        {
            if (redactionAnnotation == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(285792));
            }

            // Only annotations on this redactor's page are accepted, since the areas are taken
            // from this page.
            if (redactionAnnotation.Page != page)
            {
                throw new ArgumentException(XmlFileSite.SaveToolbox(285831));
            }

            List<PdfStandardRectangle> areas = new List<PdfStandardRectangle>();
            areas.Add(redactionAnnotation.Rectangle);

            List<PdfColor> colors = new List<PdfColor>();
            colors.Add(null);

            // As in RedactAnnotations, content is removed before the overlay is drawn, so the
            // overlay stays on the page.
            ApplyRedactions(areas, colors);

            PdfCosStream overlayStream = redactionAnnotation.BuildOverlayAppearance();
            PdfFormXObject overlay = new PdfFormXObject(overlayStream);
            PdfVisualRectangle bounds = redactionAnnotation.VisualRectangle;

            page.Graphics.DrawFormXObject(overlay, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
        }

        // ============================================ PRIVATE ============================

        private void ApplyRedactions(List<PdfStandardRectangle> areas, List<PdfColor> colors)
        {
            // The page gets an array of its own first, so merging streams below does not change
            // an array that another page shares. A single content stream is put in an array of
            // its own, so it is parsed as well.
            PdfPageNormalizer.PrepareContent(this.page.ContentStreamContainer);
            PdfCosArray contents = this.page.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;

            if (contents == null && this.page.ContentStreamContainer[PdfNames.Contents] is PdfCosStream)
            {
                contents = new PdfCosArray();
                contents.Add(this.page.ContentStreamContainer[PdfNames.Contents]);
                this.page.ContentStreamContainer[PdfNames.Contents] = contents;
            }

            if (contents != null)
            {
                // A gathered run is parsed only when a flagged stream follows it, so an empty
                // flagged stream is put last while parsing, for a run at the end of Contents.
                PdfCosStream endStream = new PdfCosStream();
                endStream.InternalStream = new PdfBlockStream();
                endStream.IsNewStream = true;
                contents.Add(endStream);

                OptionsService parser = new OptionsService();

                PdfContentLegacyConverter converter = new PdfContentLegacyConverter(this.page.ContentStreamContainer);
                // The converter receives the areas, and the parser uses it as its context to
                // decide which content to drop.
                converter.RedactionAreas.AddRange(areas);

                parser.Context = converter;

                PdfBlockStream pendingContent = new PdfBlockStream();

                int streamIndex = 0;
                int firstPendingIndex = -1;
                int pendingCount = 0;

                do
                {
                    PdfCosStream stream = contents[streamIndex] as PdfCosStream;

                    if (stream != null)
                    {
                        // Streams without this flag are gathered and then parsed together as one
                        // block. This lets content split across stream boundaries parse as a
                        // whole.
                        if (!stream.IsNewStream)
                        {
                            if (firstPendingIndex == -1)
                            {
                                firstPendingIndex = streamIndex;
                            }

                            // Decoded bytes are added to the buffer; the streams they came from
                            // are replaced later by a single merged stream.
                            stream.DecodedStream.WriteTo(pendingContent);
                            pendingCount++;
                        }
                        else
                        {
                            // A flagged stream first triggers the merge of any gathered streams.
                            // In that case the flagged stream itself is not parsed in this pass.
                            if (pendingContent.Position > 0)
                            {
                                pendingContent.Position = 0;
                                parser.OutputStream = new PdfBlockStream();
                                parser.ParseContent(pendingContent, true, true);
                                parser.OutputStream.Position = 0;

                                stream = new PdfCosStream();
                                stream[PdfNames.Filter] = PdfNames.FlateDecode;
                                stream.InternalStream = ClientList.CompressFlate(parser.OutputStream);

                                // Each removal shifts later entries down, so removing at the same
                                // index pendingCount times deletes the whole gathered run. For
                                // example, with firstPendingIndex 1 and pendingCount 3, the
                                // entries at indices 1, 2 and 3 are removed.
                                for (; pendingCount > 0; pendingCount--)
                                {
                                    contents.RemoveAt(firstPendingIndex);
                                }

                                // The merged stream takes the place of the run, and it is always
                                // Flate encoded.
                                contents.Insert(firstPendingIndex, stream);

                                // The index goes back to the merged stream, so the flagged
                                // stream after it is parsed in the next pass. The state is reset
                                // so the next gathered run records its own start index and starts
                                // from an empty buffer.
                                streamIndex = firstPendingIndex;
                                firstPendingIndex = -1;
                                pendingContent.SetLength(0);
                            }
                            else
                            {
                                parser.OutputStream = new PdfBlockStream();
                                parser.ParseContent(stream.DecodedStream, true, true);
                                parser.OutputStream.Position = 0;

                                // A stream that already had a filter gets compressed output, while
                                // an unfiltered stream gets plain output. The existing Filter
                                // entry is kept in both cases.
                                if (stream[PdfNames.Filter] != null)
                                {
                                    stream.InternalStream = ClientList.CompressFlate(parser.OutputStream);
                                }
                                else
                                {
                                    stream.InternalStream = parser.OutputStream;
                                }

                                // This may be the stream the page graphics draw into, at the
                                // stream's position; reading it rewound it, so the position goes
                                // to the end and later drawing follows the content.
                                stream.InternalStream.Position = stream.InternalStream.Length;
                            }
                        }
                    }

                    // After a merge the index stands on the merged stream, which now sits where
                    // the run started, and the next entry follows it.
                    ++streamIndex;
                }
                while (streamIndex < contents.Length);

                contents.RemoveAt(contents.Length - 1);
            }

            PdfBrush brush = new PdfBrush();

            for (int areaIndex = 0; areaIndex < areas.Count; areaIndex++)
            {
                // Areas are painted only after every stream is rewritten. This keeps the painted
                // rectangles from being removed by the redaction.
                if (colors[areaIndex] != null)
                {
                    // The area is converted back to visual coordinates, because the page graphics
                    // draws in that form.
                    PdfVisualRectangle bounds = AssemblyStack.ConvertStandardRectangleToVisualRectangle(areas[areaIndex], this.page);
                    brush.Color = colors[areaIndex];
                    this.page.Graphics.DrawRectangle(brush, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
                }
            }
        }
    }
}
