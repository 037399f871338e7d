/*
 * Wraps one PDF stream that holds an attached file's bytes and metadata, and reads and writes its
 * entries in place, so every change lands in the wrapped stream. The Data setter compresses the
 * bytes, records their length and stamps the modification date. The date setters and Data share
 * one parameters sub-dictionary, and whichever of them writes first creates it. Getters fall back
 * to an empty string or DateTime.MinValue when an entry is missing, so a freshly created file can
 * be read without setup.
 */
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;
using System;
namespace Mivoza.Pdf.Pcl
{
    internal class PdfCosEmbeddedFile
    {
        /// <summary>
        /// The wrapped stream; each property reads and writes its entries directly, and CosStream
        /// hands out this same object so a parent dictionary can link it.
        /// </summary>
        private PdfCosStream stream;

        internal PdfCosEmbeddedFile()
        {
            this.stream = new PdfCosStream();
        }

        internal PdfCosEmbeddedFile(PdfCosStream stream)
        {
            this.stream = stream;
        }

        internal PdfCosStream CosStream
        {
            get
            {
                return stream;
            }
        }

        internal byte[] Data
        {
            get
            {
                // Returns the decoded, decompressed content rather than the Flate-compressed bytes
                // held in the stream.
                byte[] result = (stream.DecodedStream as PdfBlockStream).ToArray();
                return result;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211893), Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211910));
                }
                else
                {
                    // The input is compressed before it is stored, and Filter is set right after
                    // to match, so a reader decodes the content with Flate.
                    stream.InternalStream = ClientList.CompressFlate(new System.IO.MemoryStream(value));
                    stream[Mivoza.Pdf.Core.PdfNames.Filter] = Mivoza.Pdf.Core.PdfNames.FlateDecode;
                    // DL and the parameters Size entry both record the uncompressed length: a
                    // 1000-byte payload sets both to 1000, whatever the compressed size is.
                    stream[Mivoza.Pdf.Core.PdfNames.DL] = new PdfCosNumber(value.Length);
                    PdfCosDictionary pdfCosDictionary = stream[Mivoza.Pdf.Core.PdfNames.Params] as PdfCosDictionary;
                    if (pdfCosDictionary == null)
                    {
                        pdfCosDictionary = new PdfCosDictionary();
                        stream[Mivoza.Pdf.Core.PdfNames.Params] = pdfCosDictionary;
                    }
                    pdfCosDictionary[Mivoza.Pdf.Core.PdfNames.Size] = new PdfCosNumber(value.Length);
                    // Writing data counts as a modification, so ModifyDate is set to the local
                    // current time.
                    ModifyDate = DateTime.Now;
                }
            }
        }

        internal string MimeType
        {
            get
            {
                string text = stream.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(471), "");
                if (text.Length > 0)
                {
                    // Substring(1) drops the first character of the stored text before the rest is
                    // unescaped; a missing entry returns the empty string without being unescaped.
                    text = DirectoryDictionary.UnescapeName(text.Substring(1));
                }
                return text;
            }
            set
            {
                // The value is appended to a fixed prefix and stored as a name under Subtype; a
                // null value leaves only the prefix, since concatenating null adds nothing.
                stream[Mivoza.Pdf.Core.PdfNames.Subtype] = new PdfCosName(Pcl.XmlFileSite.SaveToolbox(330) + value);
            }
        }

        internal DateTime CreationDate
        {
            get
            {
                // MinValue is returned when the parameters dictionary or the creation entry is
                // absent.
                DateTime result = DateTime.MinValue;
                PdfCosDictionary pdfCosDictionary = stream[Mivoza.Pdf.Core.PdfNames.Params] as PdfCosDictionary;
                if (pdfCosDictionary != null)
                {
                    string text = pdfCosDictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(607), "");
                    if (!(text == ""))
                    {
                        result = Pcl.VectorDictionary.ParsePdfDate(text);
                    }
                }
                return result;
            }
            set
            {
                // The parameters dictionary is created and attached on first use, as in Data and
                // ModifyDate, and the later writers reuse it.
                PdfCosDictionary pdfCosDictionary = stream[Mivoza.Pdf.Core.PdfNames.Params] as PdfCosDictionary;
                if (pdfCosDictionary == null)
                {
                    pdfCosDictionary = new PdfCosDictionary();
                    stream[Mivoza.Pdf.Core.PdfNames.Params] = pdfCosDictionary;
                }
                pdfCosDictionary[Mivoza.Pdf.Core.PdfNames.CreationDate] = new PdfCosString(Mivoza.Pdf.Pcl.VectorDictionary.FormatPdfDate(value));
            }
        }

        public DateTime ModifyDate
        {
            get
            {
                DateTime result = DateTime.MinValue;
                PdfCosDictionary pdfCosDictionary = stream[Mivoza.Pdf.Core.PdfNames.Params] as PdfCosDictionary;
                if (pdfCosDictionary != null)
                {
                    string text = pdfCosDictionary.GetStringOrDefault(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(180821), "");
                    if (!(text == ""))
                    {
                        result = Mivoza.Pdf.Pcl.VectorDictionary.ParsePdfDate(text);
                    }
                }
                return result;
            }
            set
            {
                PdfCosDictionary pdfCosDictionary = stream[Mivoza.Pdf.Core.PdfNames.Params] as PdfCosDictionary;
                if (pdfCosDictionary == null)
                {
                    pdfCosDictionary = new PdfCosDictionary();
                    stream[Mivoza.Pdf.Core.PdfNames.Params] = pdfCosDictionary;
                }
                pdfCosDictionary[Mivoza.Pdf.Core.PdfNames.ModDate] = new PdfCosString(Mivoza.Pdf.Pcl.VectorDictionary.FormatPdfDate(value));
            }
        }
    }
}
