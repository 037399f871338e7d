using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
namespace Mivoza.Pdf
{
    /// <summary>
    /// The PdfJavaScriptBlock class is used to access JavaScript code related to document actions.
    /// </summary>
    public class PdfJavaScriptBlock
    {
        private PdfCosDictionary dictionary;

        private PdfCosString key;

        /// <summary>
        /// Initializes a new instance of the PdfJavaScriptBlock class. The JavaScript source code will be empty.
        /// </summary>
        public PdfJavaScriptBlock()
        {
            PdfCosStream pdfCosStream = new PdfCosStream();
            this.dictionary = new PdfCosDictionaryContainer();
            this.dictionary[Mivoza.Pdf.Core.PdfNames.S] = Mivoza.Pdf.Core.PdfNames.JavaScript;
            this.dictionary[Mivoza.Pdf.Core.PdfNames.JS] = pdfCosStream;
            // The key starts empty; Name does not accept an empty value, so a block name can only
            // be set to non-empty text.
            key = new PdfCosString();
        }

        /// <summary>
        /// Initializes a new instance of the PdfJavaScriptBlock class with specified JavaScript.
        /// </summary>
        /// <param name="javaScript">The JavaScript source.</param>
        public PdfJavaScriptBlock(string javaScript)
            : this()
        {
            SourceCode = javaScript;
        }

        internal PdfJavaScriptBlock(PdfCosDictionary actionDictionary)
            : this()
        {
            // A new dictionary and empty JS stream are always made first; the loaded action only
            // supplies the code, so its other entries are not kept.
            PdfCosObject pdfCosObject = actionDictionary[Mivoza.Pdf.Core.PdfNames.JS];
            if (pdfCosObject == null)
            {
                pdfCosObject = new PdfCosStream();
                this.dictionary[Mivoza.Pdf.Core.PdfNames.JS] = pdfCosObject;
                return;
            }
            // Script given as a string is converted into a stream, so SourceCode can always read
            // JS as a stream.
            PdfCosString pdfCosString = pdfCosObject as PdfCosString;
            if (pdfCosString != null)
            {
                pdfCosObject = new PdfCosStream();
                this.dictionary[Mivoza.Pdf.Core.PdfNames.JS] = pdfCosObject;
                SourceCode = pdfCosString.Value;
            }
            else
            {
                // The loaded JS object is shared, not copied, so later edits change the loaded
                // document.
                this.dictionary[Mivoza.Pdf.Core.PdfNames.JS] = pdfCosObject;
            }
        }

        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return this.dictionary;
            }
        }

        internal PdfCosString Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        /// <summary>
        /// Gets or sets the JavaScript block name.
        /// </summary>
        public string Name
        {
            get
            {
                return key.Value;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new System.ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(1608));
                }
                key.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the JavaScript source code.
        /// </summary>
        public string SourceCode
        {
            get
            {
                string text = "";
                PdfCosStream pdfCosStream = this.dictionary[Mivoza.Pdf.Core.PdfNames.JS] as PdfCosStream;
                // The stream is read decoded, so compressed and uncompressed code read back the
                // same.
                byte[] bytes = (pdfCosStream.DecodedStream as PdfBlockStream).ToArray();
                text = Mivoza.Pdf.Pcl.VectorDictionary.DecodeString(bytes, 0, bytes.Length);
                return text;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211976), Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211989));
                }
                byte[] array = Mivoza.Pdf.Pcl.VectorDictionary.EncodeString(value);
                PdfBlockStream stream = new PdfBlockStream();
                stream.Write(array, 0, array.Length);
                array = null;
                PdfCosStream pdfCosStream = this.dictionary[Mivoza.Pdf.Core.PdfNames.JS] as PdfCosStream;
                // Code longer than 32 encoded bytes is compressed with Flate; shorter code is
                // stored as is to avoid compression overhead.
                if (stream.Length > 32L)
                {
                    stream = ClientList.CompressFlate(stream);
                    pdfCosStream[Mivoza.Pdf.Core.PdfNames.Filter] = Mivoza.Pdf.Core.PdfNames.FlateDecode;
                }
                else
                {
                    // Short code is stored as is, so a Filter left from an earlier longer value
                    // is removed.
                    pdfCosStream[Mivoza.Pdf.Core.PdfNames.Filter] = null;
                }
                pdfCosStream.InternalStream = stream;
            }
        }
    }
}
