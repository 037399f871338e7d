using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Actions
{
    /// <summary>
    /// Represents a JavaScript action: it runs a script in the viewer.
    /// </summary>
    public class PdfJavaScriptAction : PdfAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfJavaScriptAction"/> class with a script.
        /// </summary>
        /// <param name="script">The JavaScript source.</param>
        public PdfJavaScriptAction(string script)
            : base(NewActionDictionary(PdfNames.JavaScript))
        {
            this.Script = script;
        }

        internal PdfJavaScriptAction(PdfCosDictionary actionDictionary)
            : base(actionDictionary)
        {
        }

        /// <summary>
        /// Gets or sets the JavaScript source; a script stored as a stream is read decoded.
        /// </summary>
        public string Script
        {
            get
            {
                PdfCosObject js = this.CosDictionary[PdfNames.JS];
                PdfCosString text = js as PdfCosString;
                if (text != null)
                {
                    return text.Value;
                }

                PdfCosStream stream = js as PdfCosStream;
                if (stream != null)
                {
                    byte[] bytes = (stream.DecodedStream as PdfBlockStream).ToArray();
                    return VectorDictionary.DecodeString(bytes, 0, bytes.Length);
                }

                return "";
            }
            set
            {
                this.CosDictionary[PdfNames.JS] = new PdfCosString(value != null ? value : "");
            }
        }
    }
}
