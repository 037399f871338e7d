using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    internal class DirectoryEventArgs
    {
        /// <summary>
        /// Sets a uniform soft mask of one 8-bit gray sample per pixel. The byte is opacity scaled
        /// to 0..255 and rounded, e.g. opacity 0.5 gives 128.
        /// </summary>
        internal static void SetSoftMaskOpacity(PdfCosStream image, double opacity)
        {
            int _width = image.GetIntegerOrDefault(XmlFileSite.SaveToolbox(33246), 0);
            int _height = image.GetIntegerOrDefault(XmlFileSite.SaveToolbox(33259), 0);
            PdfCosStream _softMask = image[PdfNames.SMask] as PdfCosStream;

            if (_softMask == null)
            {
                PdfBlockStream _stream = new PdfBlockStream();
                // One byte per pixel. Zero width or height yields an empty mask stream.
                for (int i = 0; i < _width * _height; i++)
                    _stream.WriteByte((byte)(255D * opacity + 0.5));

                _softMask = new PdfCosStream();
                _softMask[PdfNames.Width] = new PdfCosNumber(_width);
                _softMask[PdfNames.Height] = new PdfCosNumber(_height);
                _softMask[PdfNames.BitsPerComponent] = new PdfCosNumber(8);
                _softMask[PdfNames.Filter] = PdfNames.FlateDecode;
                _softMask[PdfNames.Subtype] = PdfNames.Image;
                _softMask[PdfNames.ColorSpace] = PdfNames.DeviceGray;

                // The raw samples are passed through ClientList.CompressFlate before storage, and
                // the Filter entry declares FlateDecode, so the two must stay consistent.
                _softMask.InternalStream = ClientList.CompressFlate(_stream);
                // Length is taken from the stored stream after CompressFlate, not from the raw
                // sample count.
                _softMask[PdfNames.Length] = new PdfCosNumber(_softMask.Stream.Length);

                image[PdfNames.SMask] = _softMask;
            }
            else
            {
                // With an existing mask, only nonzero samples take the new value, so fully
                // transparent pixels stay transparent.
                PdfStream _stream = _softMask.DecodedStream;
                byte _value = (byte)(255D * opacity + 0.5);

                for (int i = 0; i < _stream.Length; i++)
                {
                    if (_stream.Peek() != 0)
                        _stream.WriteByte(_value);
                    else
                        _stream.WriteByte(0);
                }

                _softMask.InternalStream = ClientList.CompressFlate(_stream);
                _softMask[PdfNames.Length] = new PdfCosNumber(_softMask.Stream.Length);
            }
        }
    }
}
