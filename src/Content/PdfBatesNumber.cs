using System;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Provides functionality to work with Bates numbers.
    /// </summary>
    public class PdfBatesNumber
    {
        #region .ctor...

        internal PdfBatesNumber()
        {
        }

        #endregion

        #region WriteBatesNumber...

        /// <summary>
        /// Writes Bates number to each page of the document.
        /// </summary>
        /// <param name="document">
        /// The document to write Bates numbers to.
        /// </param>
        /// <param name="batesNumberProvider">
        /// The Bates number provider to get Bates numbers from.
        /// </param>
        /// <param name="batesNumberAppearance">
        /// The Bates number appearance options.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// parameter document is null (Nothing in Visual Basic) -or-
        /// parameter batesNumberProvider is null (Nothing in Visual Basic) -or-
        /// parameter batesNumberAppearance is null (Nothing in Visual Basic).
        /// </exception>
        public static void WriteBatesNumber(PdfFixedDocument document, PdfBatesNumberProvider batesNumberProvider, PdfBatesNumberAppearance batesNumberAppearance)
        {
            if (document == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(32280));
            }

            if (batesNumberProvider == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(32297));
            }

            if (batesNumberAppearance == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(32336));
            }

            // One properties dictionary is shared by every page; only its Contents entry changes
            // per page before it is passed to the marked content.
            PdfCosDictionary properties = new PdfCosDictionary();
            properties[PdfNames.Type] = (PdfCosObject)PdfNames.Pagination;
            properties[PdfNames.Subtype] = (PdfCosObject)PdfNames.BatesN;

            // Provider settings are read once and the same text is stored in the piece info of
            // every page.
            string providerSettings = batesNumberProvider.GetSettingsText();

            for (int i = 0; i < document.Pages.Count; i++)
            {
                // Numbers are requested by zero-based page index, so the first page asks the
                // provider for index 0.
                string batesNumber = batesNumberProvider.GetBatesNumber(i);

                // A null pen means the number is filled with the brush and has no outline.
                PdfStringAppearanceOptions appearance = new PdfStringAppearanceOptions(batesNumberAppearance.Font, (PdfPen)null, batesNumberAppearance.Brush);
                PdfStringLayoutOptions layout = new PdfStringLayoutOptions();
                layout.X = batesNumberAppearance.Location.X;
                layout.Y = batesNumberAppearance.Location.Y;
                layout.HorizontalAlign = batesNumberAppearance.HorizontalAlign;
                layout.VerticalAlign = batesNumberAppearance.VerticalAlign;

                properties[PdfNames.Contents] = (PdfCosObject)new PdfCosString(batesNumber);

                // Wrapping the drawn text in marked content whose Contents holds the number is
                // what lets ReadBatesNumber recover it and RemoveBatesNumberContent strip it.
                document.Pages[i].Graphics.BeginMarkedContent(XmlFileSite.SaveToolbox(32379), properties);
                document.Pages[i].Graphics.DrawString(batesNumber, appearance, layout);
                document.Pages[i].Graphics.EndMarkedContent();

                PdfCosDictionary pieceInfo = document.Pages[i].CosDictionary[PdfNames.PieceInfo] as PdfCosDictionary;

                // A page without piece info gets a new dictionary; existing entries for other keys
                // are kept.
                if (pieceInfo == null)
                {
                    pieceInfo = new PdfCosDictionary();
                    document.Pages[i].CosDictionary[PdfNames.PieceInfo] = (PdfCosObject)pieceInfo;
                }

                PdfCosDictionary batesInfo = new PdfCosDictionary();
                // Any earlier Bates entry under this key is replaced, so a page keeps only the
                // latest stamp's metadata.
                pieceInfo[XmlFileSite.SaveToolbox(32398)] = (PdfCosObject)batesInfo;
                batesInfo[XmlFileSite.SaveToolbox(32445)] = (PdfCosObject)new PdfCosString(VectorDictionary.FormatPdfDate(DateTime.Now));
                batesInfo[XmlFileSite.SaveToolbox(32472)] = (PdfCosObject)new PdfCosName(XmlFileSite.SaveToolbox(32489));
                batesInfo[XmlFileSite.SaveToolbox(32504)] = (PdfCosObject)new PdfCosString(providerSettings);
            }
        }

        #endregion

        #region ReadBatesNumber...

        /// <summary>
        /// Reads Bates number actuall value from the page.
        /// </summary>
        /// <param name="page">
        /// The page to read Bates number from.
        /// </param>
        /// <returns>
        /// The Bates number actual value or empty string if page does not contain Bates number.
        /// </returns>
        public static string ReadBatesNumber(PdfPage page)
        {
            // A page whose Contents entry is not an array, or that yields no numbers, returns an
            // empty string.
            string result = "";

            PdfCosArray contents = page.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;

            if (contents != null)
            {
                ReferenceInvoker parser = new ReferenceInvoker();
                parser.Context = page.ContentStreamContainer;

                for (int i = 0; i < contents.Length; i++)
                {
                    PdfCosStream contentStream = contents[i] as PdfCosStream;

                    if (contentStream != null)
                    {
                        // Parsing moves the underlying stream, so its position is restored to
                        // leave the page content as it was.
                        long position = contentStream.InternalStream.Position;
                        parser.ParseContent(contentStream.DecodedStream, false, false);
                        contentStream.InternalStream.Position = position;
                    }
                }

                parser.HandleEndParsing();

                // When several numbers are found, the last one parsed, usually the most recently
                // stamped, is returned.
                if (parser.BatesNumbers.Count > 0)
                {
                    result = parser.BatesNumbers[parser.BatesNumbers.Count - 1];
                }
            }

            return result;
        }

        #endregion

        #region RemoveBatesNumber...

        /// <summary>
        /// Removes Bates number from the page.
        /// </summary>
        /// <param name="page">
        /// The page to remove Bates number from.
        /// </param>
        public static void RemoveBatesNumber(PdfPage page)
        {
            // Both the drawn content and the piece info metadata are removed, so the page neither
            // shows nor records a number afterwards.
            RemoveBatesNumberContent(page);

            RemoveBatesNumberPieceInfo(page.CosDictionary);
        }

        #endregion

        #region RemoveBatesNumberContent...

        private static void RemoveBatesNumberContent(PdfPage page)
        {
            PdfCosArray contents = page.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;

            if (contents != null)
            {
                ReferenceInvoker parser = new ReferenceInvoker();
                parser.Context = page.ContentStreamContainer;
                // This parser mode rewrites the content into OutputStream instead of only
                // collecting numbers.
                parser.RemoveBatesNumbers = true;

                PdfBlockStream blockStream = new PdfBlockStream();

                int i = 0;
                // Streams whose IsNewStream flag is false are gathered into one buffer and
                // parsed together, since marked content may span stream boundaries;
                // firstBufferedIndex marks where the run starts.
                int firstBufferedIndex = -1;
                int bufferedCount = 0;

                // The body runs before the length test, so an empty Contents array would index
                // element 0.
                do
                {
                    PdfCosStream contentStream = contents[i] as PdfCosStream;

                    if (contentStream != null)
                    {
                        if (!contentStream.IsNewStream)
                        {
                            if (firstBufferedIndex == -1)
                            {
                                firstBufferedIndex = i;
                            }

                            contentStream.DecodedStream.WriteTo(blockStream);

                            bufferedCount++;
                        }
                        else
                        {
                            // A run of buffered streams is collapsed into a single compressed
                            // stream at the run's position, replacing all the streams it came
                            // from.
                            if (blockStream.Position > 0)
                            {
                                blockStream.Position = 0;

                                parser.OutputStream = new PdfBlockStream();
                                parser.ParseContent(blockStream, true, true);
                                parser.OutputStream.Position = 0;

                                contentStream = new PdfCosStream();
                                contentStream[PdfNames.Filter] = PdfNames.FlateDecode;
                                contentStream.InternalStream = ClientList.CompressFlate(parser.OutputStream);

                                for (; bufferedCount > 0; bufferedCount--)
                                {
                                    // Removing repeatedly at the same index deletes the whole run,
                                    // because later items shift down each time.
                                    contents.RemoveAt(firstBufferedIndex);
                                }

                                // The index goes back to the merged stream, so the flagged
                                // stream after it is parsed in the next pass.
                                contents.Insert(firstBufferedIndex, contentStream);

                                i = firstBufferedIndex;
                                firstBufferedIndex = -1;

                                blockStream.SetLength(0);
                            }
                            else
                            {
                                parser.OutputStream = new PdfBlockStream();
                                parser.ParseContent(contentStream.DecodedStream, true, true);
                                parser.OutputStream.Position = 0;

                                // A stream that had a filter is recompressed; an unfiltered stream
                                // keeps the parsed output uncompressed.
                                if (contentStream[PdfNames.Filter] != null)
                                {
                                    contentStream.InternalStream = ClientList.CompressFlate(parser.OutputStream);
                                }
                                else
                                {
                                    contentStream.InternalStream = parser.OutputStream;
                                }

                                // This may be the stream the page graphics draw into, at the
                                // stream's position; reading it rewound it, so the position goes
                                // to the end and a later number follows the content.
                                contentStream.InternalStream.Position = contentStream.InternalStream.Length;
                            }
                        }
                    }

                    i++;
                }
                while (i < contents.Length);
            }
        }

        #endregion

        #region RemoveBatesNumberPieceInfo...

        private static void RemoveBatesNumberPieceInfo(PdfCosDictionary dictionary)
        {
            PdfCosDictionary pieceInfo = dictionary[PdfNames.PieceInfo] as PdfCosDictionary;

            if (pieceInfo != null)
            {
                string[] pieceKeys = pieceInfo.Keys;

                // Keys are copied before the loop so entries can be cleared while iterating.
                foreach (string key in pieceKeys)
                {
                    PdfCosDictionary piece = pieceInfo[key] as PdfCosDictionary;

                    if (piece != null)
                    {
                        string pieceType = piece.GetStringOrDefault(XmlFileSite.SaveToolbox(32472), "");

                        // Entries are recognised by the private type name written in
                        // WriteBatesNumber, not by the key, so Bates metadata under any key is
                        // removed.
                        if (pieceType == XmlFileSite.SaveToolbox(32489))
                        {
                            pieceInfo[key] = (PdfCosObject)null;
                        }
                    }
                }
            }

            PdfCosDictionary resources = dictionary[PdfNames.Resources] as PdfCosDictionary;

            if (resources != null)
            {
                PdfCosDictionary xObjects = resources[PdfNames.XObject] as PdfCosDictionary;

                if (xObjects != null)
                {
                    string[] xObjectKeys = xObjects.Keys;

                    foreach (string key in xObjectKeys)
                    {
                        PdfCosDictionary xObject = xObjects[key] as PdfCosDictionary;

                        if (xObject != null)
                        {
                            string subtype = xObject.GetStringOrDefault(XmlFileSite.SaveToolbox(471), "");

                            if (subtype == XmlFileSite.SaveToolbox(1229))
                            {
                                // Form XObjects in the page resources are searched recursively,
                                // since their own dictionaries can carry piece info too.
                                RemoveBatesNumberPieceInfo(xObject);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
