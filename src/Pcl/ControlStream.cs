using System;
using System.IO;
using JpegLibrary;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Reads a JPEG (DCTDecode) stream: its header gives the size, the component count, the
    /// Adobe marker and the EXIF orientation; its decoding gives the samples, 8 bits each,
    /// components interleaved, rows from the top.
    /// </summary>
    internal class ControlStream
    {
        #region Fields

        private Stream input;
        private int width;
        private int height;
        private int components;
        private bool hasAdobeMarker;
        private int adobeTransform;
        private int orientation;
        private bool noColorTransform;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ControlStream class over JPEG data, which is read
        /// from its current position.
        /// </summary>
        internal ControlStream(Stream input)
        {
            this.input = input;
            this.orientation = 1;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the data holds an Adobe APP14 marker.
        /// </summary>
        internal bool HasAdobeMarker
        {
            get { return this.hasAdobeMarker; }
        }

        /// <summary>
        /// The number of colour components.
        /// </summary>
        internal int ComponentCount
        {
            get { return this.components; }
        }

        /// <summary>
        /// The EXIF orientation, from 1 (upright) to 8; 1 when the data gives none.
        /// </summary>
        internal int Orientation
        {
            get { return this.orientation; }
        }

        /// <summary>
        /// The image width in pixels.
        /// </summary>
        internal int Width
        {
            get { return this.width; }
        }

        /// <summary>
        /// The image height in rows.
        /// </summary>
        internal int Height
        {
            get { return this.height; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Sets whether three-component data without an Adobe marker is kept as it is instead of
        /// being turned from YCbCr to RGB, as a ColorTransform of 0 asks.
        /// </summary>
        internal void SetNoColorTransform(bool noColorTransform)
        {
            this.noColorTransform = noColorTransform;
        }

        /// <summary>
        /// Reads the markers up to the first scan. The stream is left where it was.
        /// </summary>
        internal void ReadHeader()
        {
            this.ReadMarkers(this.ReadAll());
        }

        /// <summary>
        /// Reads the markers, as ReadHeader does, then decodes the data and writes the samples
        /// to the output. Three components are turned from YCbCr to RGB when an Adobe marker
        /// asks for it, or, without a marker, unless SetNoColorTransform turned this off; four are
        /// turned from YCCK to CMYK when an Adobe marker asks for it.
        /// </summary>
        internal void Decode(Stream output)
        {
            byte[] data = this.ReadAll();
            this.ReadMarkers(data);
            JpegDecoder decoder = new JpegDecoder();
            decoder.SetInput(data);
            decoder.Identify();
            int w = decoder.Width;
            int h = decoder.Height;
            int count = decoder.NumberOfComponents;
            byte[] samples = new byte[w * h * count];
            decoder.SetOutputWriter(new SampleWriter(w, h, count, samples));
            decoder.Decode();

            bool transform = false;
            if (count == 3)
            {
                transform = this.hasAdobeMarker ? this.adobeTransform == 1 : !this.noColorTransform;
            }
            else if (count == 4)
            {
                transform = this.hasAdobeMarker && this.adobeTransform == 2;
            }
            if (transform)
            {
                for (int p = 0; p < samples.Length; p += count)
                {
                    double y = samples[p];
                    double cb = samples[p + 1] - 128;
                    double cr = samples[p + 2] - 128;
                    samples[p] = Clamp(y + 1.402 * cr);
                    samples[p + 1] = Clamp(y - 0.344136 * cb - 0.714136 * cr);
                    samples[p + 2] = Clamp(y + 1.772 * cb);
                    if (count == 4)
                    {
                        samples[p] = (byte)(255 - samples[p]);
                        samples[p + 1] = (byte)(255 - samples[p + 1]);
                        samples[p + 2] = (byte)(255 - samples[p + 2]);
                    }
                }
            }
            output.Write(samples, 0, samples.Length);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the markers of the data up to the first scan: the frame's size and component
        /// count, the Adobe marker and the EXIF orientation.
        /// </summary>
        private void ReadMarkers(byte[] data)
        {
            int i = 2;
            while (i + 4 <= data.Length && data[i] == 0xFF)
            {
                int marker = data[i + 1];
                if (marker == 0xFF)
                {
                    i++;
                    continue;
                }
                if (marker == 0xD8 || (marker >= 0xD0 && marker <= 0xD7) || marker == 0x01)
                {
                    i += 2;
                    continue;
                }
                if (marker == 0xDA || marker == 0xD9)
                {
                    break;
                }
                int length = (data[i + 2] << 8) | data[i + 3];
                int segment = i + 4;
                int end = Math.Min(i + 2 + length, data.Length);
                bool isFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (isFrame && segment + 6 <= end)
                {
                    this.height = (data[segment + 1] << 8) | data[segment + 2];
                    this.width = (data[segment + 3] << 8) | data[segment + 4];
                    this.components = data[segment + 5];
                }
                else if (marker == 0xEE && end - segment >= 12 && data[segment] == (byte)'A' && data[segment + 1] == (byte)'d'
                    && data[segment + 2] == (byte)'o' && data[segment + 3] == (byte)'b' && data[segment + 4] == (byte)'e')
                {
                    this.hasAdobeMarker = true;
                    this.adobeTransform = data[segment + 11];
                }
                else if (marker == 0xE1 && end - segment >= 14 && data[segment] == (byte)'E' && data[segment + 1] == (byte)'x'
                    && data[segment + 2] == (byte)'i' && data[segment + 3] == (byte)'f')
                {
                    this.ReadOrientation(data, segment + 6, end);
                }
                i += 2 + length;
            }
        }

        private byte[] ReadAll()
        {
            long position = this.input.Position;
            MemoryStream buffer = new MemoryStream();
            this.input.CopyTo(buffer);
            this.input.Position = position;
            return buffer.ToArray();
        }

        /// <summary>
        /// Reads tag 0x0112 of the first image directory of the TIFF structure in an EXIF
        /// segment.
        /// </summary>
        private void ReadOrientation(byte[] data, int start, int end)
        {
            bool little = data[start] == (byte)'I';
            Func<int, int> read16 = p => little ? data[p] | (data[p + 1] << 8) : (data[p] << 8) | data[p + 1];
            Func<int, int> read32 = p => little ? read16(p) | (read16(p + 2) << 16) : (read16(p) << 16) | read16(p + 2);
            int directory = start + read32(start + 4);
            if (directory < start || directory + 2 > end)
            {
                return;
            }
            int entries = read16(directory);
            for (int e = 0; e < entries; e++)
            {
                int entry = directory + 2 + e * 12;
                if (entry + 12 > end)
                {
                    return;
                }
                if (read16(entry) == 0x0112)
                {
                    int value = read16(entry + 8);
                    if (value >= 1 && value <= 8)
                    {
                        this.orientation = value;
                    }
                    return;
                }
            }
        }

        private static byte Clamp(double value)
        {
            return (byte)(value < 0 ? 0 : value > 255 ? 255 : (int)(value + 0.5));
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Places the decoded 8 by 8 blocks into interleaved samples.
        /// </summary>
        private class SampleWriter : JpegBlockOutputWriter
        {
            private int width;
            private int height;
            private int count;
            private byte[] samples;

            internal SampleWriter(int width, int height, int count, byte[] samples)
            {
                this.width = width;
                this.height = height;
                this.count = count;
                this.samples = samples;
            }

            public override void WriteBlock(ref short blockRef, int componentIndex, int x, int y)
            {
                int rows = Math.Min(this.height - y, 8);
                int columns = Math.Min(this.width - x, 8);
                for (int row = 0; row < rows; row++)
                {
                    for (int column = 0; column < columns; column++)
                    {
                        short value = System.Runtime.CompilerServices.Unsafe.Add(ref blockRef, row * 8 + column);
                        this.samples[((y + row) * this.width + x + column) * this.count + componentIndex] = (byte)(value < 0 ? 0 : value > 255 ? 255 : value);
                    }
                }
            }
        }

        #endregion
    }
}
