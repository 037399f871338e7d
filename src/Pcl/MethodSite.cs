using System;
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Filters;
using Mivoza.Pdf.Imaging.Tiff;

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// Holds one TIFF directory's tags and strip data and turns them into a PDF image stream.
	/// </summary>
	internal class MethodSite
	{
		#region Fields

		Dictionary<ActivatorAttribute, PluginList> m_fields;
		List<byte[]> m_rows;
		byte[] m_colorMapByteArray;
		int[] m_bitsPerSample;
		int[] m_extraSamples;
		// Set by ExtractAlpha when any alpha byte of any strip is not 255.
		bool m_hasTransparency;
		#endregion

		#region Constructors

		internal MethodSite()
		{
			m_fields = new Dictionary<ActivatorAttribute, PluginList>();
			m_rows = new List<byte[]>();
		}
		#endregion

		#region Properties

		internal Dictionary<ActivatorAttribute, PluginList> Entries
		{
			get { return m_fields; }
		}

		internal List<byte[]> Strips
		{
			get { return m_rows; }
		}

		internal byte[] ColorMap
		{
			get { return m_colorMapByteArray; }
			set { m_colorMapByteArray = value; }
		}

		internal int[] BitsPerSample
		{
			get { return m_bitsPerSample; }
			set { m_bitsPerSample = value; }
		}

		internal int[] ExtraSamples
		{
			get { return m_extraSamples; }
			set { m_extraSamples = value; }
		}

		internal int Width
		{
			get
			{
				// -1 means the tag is absent.
				int width = -1;
				if (m_fields.ContainsKey(ActivatorAttribute.timerCount))
				{
					PluginList pluginList = m_fields[ActivatorAttribute.timerCount];
					width = pluginList.Value;
				}
				return width;
			}
		}

		internal int Height
		{
			get
			{
				int height = -1;
				if (m_fields.ContainsKey(ActivatorAttribute.handlerSet))
				{
					PluginList pluginList = m_fields[ActivatorAttribute.handlerSet];
					height = pluginList.Value;
				}
				return height;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Throws when the photometric tag is missing; compression and predictor fall back to
		/// defaults when their tags are absent.
		/// </summary>
		internal PdfCosStream CreateImage()
		{
			PluginList field = null;
			DriveEventArgs photometric = DriveEventArgs.optionsSet;
			if (!m_fields.ContainsKey(ActivatorAttribute.currentLine))
			{
				throw new TiffDecodeException(XmlFileSite.SaveToolbox(284080));
			}
			field = m_fields[ActivatorAttribute.currentLine];
			photometric = (DriveEventArgs)field.Value;

			WindowLayout compression = WindowLayout.OpenFormat;
			if (m_fields.ContainsKey(ActivatorAttribute.previousManager))
			{
				field = m_fields[ActivatorAttribute.previousManager];
				compression = (WindowLayout)field.Value;
			}

			int predictor = 1;
			if (m_fields.ContainsKey(ActivatorAttribute.outputEnabled))
			{
				field = m_fields[ActivatorAttribute.outputEnabled];
				predictor = field.Value;
			}

			PdfCosStream layout = CreateImageStream(compression, predictor, photometric);
			// Photometric values not listed leave the image without a colour space.
			switch (photometric)
			{
				case DriveEventArgs.optionsSet:
				case DriveEventArgs.managerInstance:
					layout[PdfNames.ColorSpace] = PdfNames.DeviceGray;
					// White is zero: the samples read inverted, unless CCITT decoding (compression 2
					// to 4) already turned them with BlackIs1.
					if (photometric == DriveEventArgs.optionsSet && (compression < WindowLayout.LargeResource || compression > WindowLayout.MouseButton))
					{
						layout[PdfNames.Decode] = new PdfCosArray(new double[] { 1, 0 });
					}
					break;
				case DriveEventArgs.timerCount:
					layout[PdfNames.ColorSpace] = PdfNames.DeviceRGB;
					break;
				case DriveEventArgs.handlerSet:
					if (m_colorMapByteArray != null)
					{
						PdfCosStream lookup = new PdfCosStream();
						lookup[PdfNames.Filter] = PdfNames.FlateDecode;
						lookup.InternalStream = ClientList.CompressFlate(new MemoryStream(m_colorMapByteArray));
						PdfCosArray fields = new PdfCosArray();
						fields.Add(PdfNames.Indexed);
						fields.Add(PdfNames.DeviceRGB);
						// Indexed colour space high value is the last index: a 768 byte map gives
						// 255.
						fields.Add(new PdfCosNumber(m_colorMapByteArray.Length / 3 - 1));
						fields.Add(lookup);
						layout[PdfNames.ColorSpace] = fields;
					}
					else
					{
						layout[PdfNames.ColorSpace] = PdfNames.DeviceGray;
					}
					break;
				case DriveEventArgs.previousManager:
					layout[PdfNames.ColorSpace] = PdfNames.DeviceCMYK;
					break;
			}
			return layout;
		}

		private PdfCosStream CreateImageStream(WindowLayout compression, int predictor, DriveEventArgs photometric)
		{
			PdfCosStream image = new PdfCosStream();
			image[PdfNames.Subtype] = PdfNames.Image;
			image[PdfNames.Width] = new PdfCosNumber(Width);
			image[PdfNames.Height] = new PdfCosNumber(Height);
			image[PdfNames.BitsPerComponent] = new PdfCosNumber(m_bitsPerSample[0]);

			// The mask buffer exists only when extra samples are declared; it is attached later
			// only if ExtractAlpha finds an alpha byte that is not 255.
			PdfBlockStream alpha = null;
			if (m_extraSamples != null)
			{
				alpha = new PdfBlockStream();
			}
			m_hasTransparency = false;
			PdfBlockStream content = new PdfBlockStream();

			// Predictor 2 stores each sample as the difference from the one to its left; LZW and
			// Deflate strips are undone with these parameters.
			PdfCosDictionary differencing = new PdfCosDictionary();
			differencing[PdfNames.Colors] = new PdfCosNumber(m_bitsPerSample.Length);
			differencing[PdfNames.BitsPerComponent] = new PdfCosNumber(m_bitsPerSample[0]);
			differencing[PdfNames.Columns] = image[PdfNames.Width];
			differencing[PdfNames.Predictor] = new PdfCosNumber(2);

			switch (compression)
			{
				case WindowLayout.OpenFormat:
					{
						for (int i = 0; i < m_rows.Count; i++)
						{
							if (m_extraSamples != null)
							{
								PdfBlockStream color = ExtractAlpha(new MemoryStream(m_rows[i]), alpha);
								color.WriteTo(content);
							}
							else
							{
								content.Write(m_rows[i], 0, m_rows[i].Length);
							}
						}
						content.Position = 0;
						image.InternalStream = ClientList.CompressFlate(content);
						image[PdfNames.Filter] = PdfNames.FlateDecode;
						break;
					}
				case WindowLayout.CosStandard:
				case WindowLayout.ListConnection:
					{
						for (int i = 0; i < m_rows.Count; i++)
						{
							PdfBlockStream dest = ClientList.DecompressFlate(new MemoryStream(m_rows[i]));
							if (predictor == 2)
							{
								dest = ClientList.DecodePredictor(dest, differencing);
							}
							if (m_extraSamples != null)
							{
								dest = ExtractAlpha(dest, alpha);
							}
							dest.WriteTo(content);
						}
						content.Position = 0;
						image.InternalStream = ClientList.CompressFlate(content);
						image[PdfNames.Filter] = PdfNames.FlateDecode;
						break;
					}
				case WindowLayout.DefaultCursor:
					{
						// One decoder is reused; it is reset before each strip because every strip
						// is coded on its own.
						LineScope decoder = new LineScope(null);
						for (int i = 0; i < m_rows.Count; i++)
						{
							decoder.Reset(null);
							PdfBlockStream dest = decoder.Decode(new MemoryStream(m_rows[i]));
							if (predictor == 2)
							{
								dest = ClientList.DecodePredictor(dest, differencing);
							}
							if (m_extraSamples != null)
							{
								dest = ExtractAlpha(dest, alpha);
							}
							dest.WriteTo(content);
						}
						content.Position = 0;
						image.InternalStream = ClientList.CompressFlate(content);
						image[PdfNames.Filter] = PdfNames.FlateDecode;
						break;
					}
				case WindowLayout.NoCursorRelease:
				case WindowLayout.LargeResource:
				case WindowLayout.MouseButton:
					{
						PdfCosDictionary filter = new PdfCosDictionary();
						filter[PdfNames.Columns] = new PdfCosNumber(Width);
						// K is 0 for modified Huffman runs (compression 2), for T.4 coding
						// (compression 3) 1 when bit 0 of T4Options says lines may be
						// two-dimensional, else 0, and -1 for T.6 coding (compression 4), matching
						// the CCITT filter parameter.
						int k = -1;
						if (compression == WindowLayout.LargeResource)
						{
							k = 0;
							// Modified Huffman rows start on a byte boundary.
							filter[PdfNames.EncodedByteAlign] = new PdfCosBoolean(true);
						}
						else if (compression == WindowLayout.NoCursorRelease)
						{
							// Bit 2 of T4Options: fill bits make each EOL end on a byte boundary.
							int options = m_fields.ContainsKey(ActivatorAttribute.url) ? m_fields[ActivatorAttribute.url].Value : 0;
							k = options & 1;
							filter[PdfNames.EncodedByteAlign] = new PdfCosBoolean((options & 4) != 0);
						}
						filter[PdfNames.K] = new PdfCosNumber(k);
						if (photometric == DriveEventArgs.optionsSet)
						{
							// With photometric 0, a 1 bit means black, so the decoder is told to
							// invert.
							filter[PdfNames.BlackIs1] = new PdfCosBoolean(true);
						}
						DirectoryQueue decoder = new DirectoryQueue(filter);
						for (int i = 0; i < m_rows.Count; i++)
						{
							PdfBlockStream dest = decoder.Decode(new MemoryStream(m_rows[i]));
							dest.WriteTo(content);
						}
						content.Position = 0;
						CcittEncoder ccittEncoder = new CcittEncoder(Width, Height, content);
						image.InternalStream = ccittEncoder.Encode();
						image[PdfNames.Filter] = PdfNames.CCITTFaxDecode;
						// The data is re-encoded, so the output parameters are rewritten to
						// describe what CcittEncoder produced, not the source.
						filter[PdfNames.K] = new PdfCosNumber(-1);
						filter[PdfNames.BlackIs1] = new PdfCosBoolean(false);
						filter[PdfNames.EncodedByteAlign] = null;
						image[PdfNames.DecodeParms] = filter;
						break;
					}
			}

			// Where every alpha value of every strip is 255, no soft mask is added.
			if (!object.ReferenceEquals(alpha, null) && m_hasTransparency)
			{
				PdfCosStream mask = new PdfCosStream();
				mask[PdfNames.Width] = new PdfCosNumber(Width);
				mask[PdfNames.Height] = new PdfCosNumber(Height);
				mask[PdfNames.BitsPerComponent] = new PdfCosNumber(8);
				mask[PdfNames.Filter] = PdfNames.FlateDecode;
				mask[PdfNames.Subtype] = PdfNames.Image;
				mask[PdfNames.ColorSpace] = PdfNames.DeviceGray;
				mask.InternalStream = ClientList.CompressFlate(alpha);
				image[PdfNames.SMask] = mask;
			}
			return image;
		}

		/// <summary>
		/// Splits interleaved samples into the colour bytes and the first extra byte for alpha, row
		/// by row.
		/// </summary>
		private PdfBlockStream ExtractAlpha(Stream input, Stream alpha)
		{
			PdfBlockStream component = new PdfBlockStream();
			int rowLength = 0;
			int colorRowLength = 0;
			int width = Width;
			int samples = m_bitsPerSample.Length;
			// The samples before the extra ones are colour: 1 for grey or palette, 3 for RGB, 4
			// for CMYK. The overflow guard keeps samples times width within int. Otherwise rows
			// are empty and no data is copied.
			int colors = samples - m_extraSamples.Length;
			if (colors > 0 && colors < samples && width > 0 && width <= int.MaxValue / samples)
			{
				rowLength = samples * width;
				colorRowLength = colors * width;
			}
			else
			{
				width = 0;
			}
			byte[] row = new byte[rowLength];
			byte[] colorRow = new byte[colorRowLength];
			// Assumes each read returns a whole row; a short last read reuses stale bytes from the
			// previous row.
			while (input.Read(row, 0, row.Length) > 0)
			{
				for (int i = 0; i < width; i++)
				{
					// Copies the colour bytes of each pixel, skipping the alpha and any further samples.
					Array.Copy(row, i * samples, colorRow, colors * i, colors);
				}
				if (!object.ReferenceEquals(alpha, null))
				{
					for (int i = 0; i < width; i++)
					{
						alpha.WriteByte(row[samples * i + colors]);
						if (row[samples * i + colors] != 255)
						{
							m_hasTransparency = true;
						}
					}
				}
				component.Write(colorRow, 0, colorRow.Length);
			}
			return component;
		}
		#endregion
	}
}
