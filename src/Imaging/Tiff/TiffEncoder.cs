using System;
using System.ComponentModel;
using System.IO;
using Mivoza.Pdf.Core;


namespace Mivoza.Pdf.Imaging.Tiff
{
	/// <summary>
	/// Enables you to encode bitmap data to TIFF streams.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class TiffEncoder : ImageEncoder
	{
		#region Fields

		private int m_dpiX;
		private int m_dpiY;
		private byte[] m_palette;
		private bool m_includeAlpha;
		private short m_photometricInterpretation;
		#endregion

		#region Constructors

		/// <summary>
		/// Initialize a new instance of the TiffEncoder class.
		/// </summary>
		/// <param name="width">Width of image.</param>
		/// <param name="height">Height of image.</param>
		/// <param name="input">Image raw data.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public TiffEncoder(int width, int height, PdfStream input) :
			base(width, height, input)
		{
			m_dpiX = 96;
			m_dpiY = 96;
			m_photometricInterpretation = 0;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets horizontal resolution in Dpi.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int DpiX
		{
			get { return m_dpiX; }
			set { m_dpiX = value; }
		}

		/// <summary>
		/// Gets or sets vertical resolution in Dpi.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int DpiY
		{
			get { return m_dpiY; }
			set { m_dpiY = value; }
		}

		/// <summary>
		/// Gets or sets palette for indexed images.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public byte[] Palette
		{
			get { return m_palette; }
			set { m_palette = value; }
		}

		/// <summary>
		/// Gets or sets value indicating whether alpha channel should be included in TIFF file.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IncludeAlphaChannel
		{
			get { return m_includeAlpha; }
			set { m_includeAlpha = value; }
		}

		/// <summary>
		/// Gets or sets the TIFF photometric interpretation of the image data.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public short PhotometricInterpretation
		{
			get { return m_photometricInterpretation; }
			set { m_photometricInterpretation = value; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Encodes image data to stream.
		/// </summary>
		/// <param name="outputStream">Stream the image is written to.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Encode(Stream outputStream)
		{
			EncodeFrame(outputStream, 3);
		}

		/// <summary>
		/// Encodes frame to stream.
		/// </summary>
		/// <param name="outputStream">Stream the frame is written to.</param>
		/// <param name="frameType">Flags: 2 writes the file header, 1 marks the last frame.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void EncodeFrame(Stream outputStream, int frameType)
		{
			// The writer is not disposed, so the caller keeps ownership of the stream and it stays
			// open for further frames.
			BinaryWriter writer = new BinaryWriter(outputStream);
			if ((frameType & 2) == 2)
			{
				// Little endian byte order, version 42, first directory right after the header.
				writer.Write((short)18761);
				writer.Write((short)42);
				writer.Write(8);
			}

			// Directory offsets below are computed from this position, so nothing may be written
			// between the header and the entry count.
			long directoryOffset = outputStream.Position;
			// Must equal the number of WriteEntry calls that follow, otherwise readers misplace
			// the next-directory offset and everything after it.
			short entryCount = m_palette != null ? (short)16 : (short)15;
			if (m_includeAlpha)
			{
				entryCount++;
			}
			writer.Write(entryCount);

			WriteEntry(writer, 256, 4, width);
			WriteEntry(writer, 257, 4, height);
			WriteEntry(writer, 258, 3, bitsPerComponent);
			int compression = 1;
			// Only bilevel grey images get compression 4; everything else is stored uncompressed
			// as given.
			if ((m_photometricInterpretation == 0 || m_photometricInterpretation == 1) && bitsPerComponent == 1)
			{
				compression = 4;
			}
			WriteEntry(writer, 259, 3, compression);
			WriteEntry(writer, 262, 3, m_photometricInterpretation);
			WriteEntry(writer, 266, 3, 1);

			int paletteLength = m_palette != null ? m_palette.Length * 2 : 0;
			// Data follows the directory: 2 bytes count, 12 per entry, 4 next offset, two 8 byte
			// rationals, then the colour map. With 15 entries at offset 8 that is 8+2+180+4+16 =
			// 210.
			long dataOffset = directoryOffset + 2 + entryCount * 12 + 4 + 8 + 8 + paletteLength;
			// The whole image is written as one strip, so rows per strip below is the full height.
			WriteEntry(writer, 273, 4, (int)dataOffset);

			int samplesPerPixel = 1;
			if (m_photometricInterpretation == 2)
			{
				samplesPerPixel = m_includeAlpha ? 4 : 3;
			}
			else if (m_photometricInterpretation == 5)
			{
				samplesPerPixel = 4;
			}
			WriteEntry(writer, 277, 3, samplesPerPixel);
			WriteEntry(writer, 278, 4, height);
			// Byte count is the input length as is, so the input must already be compressed to
			// match the compression tag.
			WriteEntry(writer, 279, 4, (int)input.Length);
			// Resolutions sit right after the next-directory offset: X at dataOffset minus palette
			// minus 16, Y eight bytes later.
			WriteEntry(writer, 282, 5, (int)dataOffset - paletteLength - 16);
			WriteEntry(writer, 283, 5, (int)dataOffset - paletteLength - 8);
			WriteEntry(writer, 292, 4, 0);
			WriteEntry(writer, 293, 4, 0);
			WriteEntry(writer, 296, 3, 2);
			if (m_palette != null)
			{
				// Count is the palette byte count, one 16 bit value per byte, which matches the 2
				// bytes per entry written below.
				WriteEntry(writer, 320, 3, (int)dataOffset - paletteLength, m_palette.Length);
			}
			if (m_includeAlpha)
			{
				// Extra sample value 1 declares the fourth sample as associated alpha.
				WriteEntry(writer, 338, 3, 1);
			}

			// Offset of the next directory, 0 for the last frame.
			if ((frameType & 1) == 1)
			{
				writer.Write(0);
			}
			else
			{
				// Next frame is expected right after this frame's pixel data.
				writer.Write((int)dataOffset + (int)input.Length);
			}

			writer.Write(m_dpiX);
			// Denominator 1, so each resolution is a whole number of dots per unit.
			writer.Write(1);
			writer.Write(m_dpiY);
			writer.Write(1);

			if (m_palette != null)
			{
				// TIFF color maps hold all red, then all green, then all blue values as 16 bit numbers.
				byte[] colorMap = new byte[paletteLength];
				int colorCount = m_palette.Length / 3;
				for (int i = 0; i < colorCount; i++)
				{
					// Each 8 bit component is written to both bytes of its 16 bit value, so 0xAB
					// becomes 0xABAB and full scale stays full scale.
					colorMap[2 * i] = m_palette[3 * i];
					colorMap[2 * i + 1] = m_palette[3 * i];
					colorMap[2 * (i + colorCount)] = m_palette[3 * i + 1];
					colorMap[2 * (i + colorCount) + 1] = m_palette[3 * i + 1];
					colorMap[2 * (i + 2 * colorCount)] = m_palette[3 * i + 2];
					colorMap[2 * (i + 2 * colorCount) + 1] = m_palette[3 * i + 2];
				}
				outputStream.Write(colorMap, 0, paletteLength);
			}

			input.WriteTo(outputStream);
		}

		private void WriteEntry(BinaryWriter writer, short tag, short type, int value)
		{
			WriteEntry(writer, tag, type, value, 1);
		}

		/// <summary>
		/// Always writes a 4 byte value; shorts rely on little endian order putting the value in
		/// the first two bytes.
		/// </summary>
		private void WriteEntry(BinaryWriter writer, short tag, short type, int value, int count)
		{
			writer.Write(tag);
			writer.Write(type);
			writer.Write(count);
			writer.Write(value);
		}

		#endregion
	}
}
