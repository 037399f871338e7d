/*
 * Wraps a PDF action dictionary, keeping a rendition object under R, a screen annotation's
 * AddPackage value under AN and an integer operation under OP. The parameterless constructor
 * builds a new dictionary with Type, S, an empty rendition and operation 0; the other adopts an
 * existing dictionary and picks up R only when it is a dictionary container.
 */
using Mivoza.Pdf.Actions;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    internal class WindowToken : PdfAction
    {
        protected MethodSerializer currentLine;

        /// <summary>
        /// Chaining runs the other constructor first; it finds no R entry, so the setter below
        /// supplies one.
        /// </summary>
        internal WindowToken()
            : this(new PdfCosDictionaryContainer())
        {
            CosDictionary[PdfNames.Type] = PdfNames.Action;
            CosDictionary[PdfNames.S] = PdfNames.Rendition;
            ListResource = new MethodSerializer();
            Operation = 0;
            CosDictionary[PdfNames.Next] = null;
        }

        internal WindowToken(PdfCosDictionary dictionary)
            : base(dictionary)
        {
            PdfCosDictionaryContainer renditionDictionary = dictionary[PdfNames.R] as PdfCosDictionaryContainer;
            if (renditionDictionary != null)
            {
                this.currentLine = new MethodSerializer(renditionDictionary);
            }
        }

        internal MethodSerializer ListResource
        {
            get
            {
                return this.currentLine;
            }
            set
            {
                this.currentLine = value;
                if (this.currentLine != null)
                {
                    this.CosDictionary[PdfNames.R] = this.currentLine.Dictionary;
                }
                else
                {
                    this.CosDictionary[PdfNames.R] = null;
                }
            }
        }

        internal PdfScreenAnnotation ScreenAnnotation
        {
            set
            {
                this.CosDictionary[PdfNames.AN] = value.AddPackage;
            }
        }

        internal int Operation
        {
            get
            {
                // The key comes from the string table at offset 340; missing entries read as 0.
                return this.CosDictionary.GetIntegerOrDefault(XmlFileSite.SaveToolbox(340), 0);
            }
            set
            {
                this.CosDictionary[PdfNames.OP] = new PdfCosNumber(value);
            }
        }
    }
}
