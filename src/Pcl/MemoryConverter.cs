/*
 * Wraps ControlStream. A string entry from the parameters dictionary, when equal to a looked-up
 * value, turns on ControlStream's SetNoColorTransform switch, and the whole input is then decoded
 * into a new PdfBlockStream.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using System.IO;
namespace Mivoza.Pdf.Pcl
{
    class MemoryConverter
    {
        private bool optionsSet; 
        internal MemoryConverter(PdfCosDictionary optionsSet)
        {
            // With a null dictionary the flag stays false.
            if (optionsSet != null) { this.optionsSet = optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(140133), "") == XmlFileSite.SaveToolbox(32624); }
        }
        internal Stream Decode(Stream optionsSet)
        {
            ControlStream photoInfo = new ControlStream(optionsSet);
            photoInfo.SetNoColorTransform(this.optionsSet);
            PdfBlockStream outputStream = new PdfBlockStream();
            photoInfo.Decode(outputStream);
            return outputStream;
        }
    }
}
