/*
 * Draws a Data Matrix 2D barcode. The bytes from GetData go to an encoder chosen for the data
 * encoding, and a symbol size that holds the resulting codewords is picked from the static size
 * table. Pad codewords and error-correction codewords are then added, finder and timing lines are
 * drawn around each data region, and the modules of the mapping matrix are filled. GetActualWidth,
 * GetActualHeight and Render each repeat the encode-and-find steps with no cached state, so they
 * agree only while the data and settings stay the same. Render throws when no table entry fits,
 * while the size getters return zero.
 */
using System;

using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Class that represents the Data Matrix 2D barcode.
	/// </summary>
	public class PdfDataMatrixBarcode : Pdf2DBarcode
	{
		// DataMatrix barcode default QuietZone is usually 1 (doesn't require quiet zone really) 
		// instead of 4 times the x dimension.

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfDataMatrixBarcode"/> class.
		/// </summary>
		public PdfDataMatrixBarcode()
		{ 
			QuietZones.Left = QuietZones.Right = QuietZones.Top = QuietZones.Bottom = 1d;
		}

		#region Fields

		/// <summary>
		/// Auto lets FindSymbol take the first table entry that fits; any other value is used as an
		/// index into symbolSizes.
		/// </summary>
		private DataMatrixBarcodeSize barcodeSize = DataMatrixBarcodeSize.Auto;
		/// <summary>
		/// Defaults to ASCII, so the data is inspected for a better encoding only when Auto is set.
		/// </summary>
		private DataMatrixEncoding dataEncoding = DataMatrixEncoding.ASCII;
		/// <summary>
		/// Passed with the field size 256 to every ComputeErrorCorrection call.
		/// </summary>
		private const int fieldPolynomial = 301;

		#endregion

		/// <summary>
		/// One entry per symbol size, with the square sizes first and the rectangular ones after.
		/// The code reads row and column counts, data and error codeword counts, block split,
		/// region layout and mapping-matrix size from each entry. FindSymbol depends on this order:
		/// Auto takes the first entry that fits, and a fixed size uses the enum value as the index,
		/// so the enum members and these rows must stay aligned.
		/// </summary>
		private static ReferenceFactory[] symbolSizes = new ReferenceFactory[]
		{		
			new ReferenceFactory( 10, 10, 1, 1, 3, 5, 1, 3),
			new ReferenceFactory( 12, 12, 1, 1, 5, 7, 1, 5),
			new ReferenceFactory( 14, 14, 1, 1, 8, 10, 1, 8),
			new ReferenceFactory( 16, 16, 1, 1, 12, 12, 1, 12),
			new ReferenceFactory( 18, 18, 1, 1, 18, 14, 1, 18),
			new ReferenceFactory( 20, 20, 1, 1, 22, 18, 1, 22),
			new ReferenceFactory( 22, 22, 1, 1, 30, 20, 1, 30),
			new ReferenceFactory( 24, 24, 1, 1, 36, 24, 1, 32),
			new ReferenceFactory( 26, 26, 1, 1, 44, 28, 1, 44),
			new ReferenceFactory( 32, 32, 2, 2, 62, 36, 1, 62),
			new ReferenceFactory( 36, 36, 2, 2, 86, 42, 1, 86),
			new ReferenceFactory( 40, 40, 2, 2, 114, 48, 1, 114),
			new ReferenceFactory( 44, 44, 2, 2, 144, 56, 1, 144),
			new ReferenceFactory( 48, 48, 2, 2, 174, 68, 1, 174),
			new ReferenceFactory( 52, 52, 2, 2, 204, 84, 2, 102),
			new ReferenceFactory( 64, 64, 4, 4, 280, 112, 2, 140),
			new ReferenceFactory( 72, 72, 4, 4, 368, 144, 4, 92),
			new ReferenceFactory( 80, 80, 4, 4, 456, 192, 4, 114),
			new ReferenceFactory( 88, 88, 4, 4, 576, 224, 4, 144),
			new ReferenceFactory( 96, 96, 4, 4, 696, 272, 4, 174),
			new ReferenceFactory( 104, 104, 4, 4, 816, 336, 6, 136),
			new ReferenceFactory( 120, 120, 6, 6, 1050, 408, 6, 175),
			new ReferenceFactory( 132, 132, 6, 6, 1304, 496, 8, 163),
			new ReferenceFactory( 144, 144, 6, 6, 1558, 620, 10, 156),
			// rectengular sizes
			new ReferenceFactory( 8, 18, 1, 1, 5, 7, 1, 5),
			new ReferenceFactory( 8, 32, 2, 1, 10, 11, 1, 10),
			new ReferenceFactory( 12, 26, 1, 1, 16, 14, 1, 16),
			new ReferenceFactory( 12, 36, 2, 1, 22, 18, 1, 22),
			new ReferenceFactory( 16, 36, 2, 1, 32, 24, 1, 32),
			new ReferenceFactory( 16, 48, 2, 1, 49, 28, 1, 49),
		};

		#region PROPERTIES

		/// <summary>
		/// Gets or sets the size of the barcode.
		/// </summary>
		/// <value>The size of the barcode.</value>
		public DataMatrixBarcodeSize BarcodeSize
		{
			get
			{
				return this.barcodeSize;
			}
			set
			{
				// Nothing is cached, so a new size applies from the next width, height or render
				// call; data too long for that size makes those calls return zero or throw.
				this.barcodeSize = value;
			}
		}

		/// <summary>
		/// Gets or sets the data encoding.
		/// </summary>
		/// <value>The data encoding.</value>
		public DataMatrixEncoding DataEncoding
		{
			get
			{
				return this.dataEncoding;
			}
			set
			{
				this.dataEncoding = value;
			}
		}

		#endregion

		#region METHODS

		/// <summary>
		/// Calculates the width of the barcode.
		/// </summary>
		/// <returns>The width of the barcode.</returns>
		protected override double GetActualWidth()
		{
			double widthBoundary = 0;
			byte[] drawingCode = this.EncodeData();
			ReferenceFactory datamatrixPack = this.FindSymbol(drawingCode);
			// The width stays zero when no symbol holds the data, so an unfit barcode measures as
			// empty instead of throwing. Example: SymbolColumns 12, quiet zones 1 and 1, and
			// xDimension 2 give 12*2 + 2*2 = 28.
			if (datamatrixPack != null)
				widthBoundary = datamatrixPack.SymbolColumns * this.xDimension + (this.LeftQuietZone + this.RightQuietZone) * this.xDimension;
			return widthBoundary;
		}

		/// <summary>
		/// Calculates the height of the barcode.
		/// </summary>
		/// <returns>The height of the barcode.</returns>
		protected override double GetActualHeight()
		{
			// As with the width, this is zero when nothing fits; the extra height is
			// DetachFunction + CloseConfig modules, and Render moves the drawing down by
			// DetachFunction modules from managerInstance.
			double lienzo = 0;
			byte[] codigoDibujo = this.EncodeData();
			ReferenceFactory paquete = this.FindSymbol(codigoDibujo);
			if (paquete != null)
				lienzo = paquete.SymbolRows * this.xDimension + (this.DetachFunction + this.CloseConfig) * this.xDimension;
			return lienzo;
		}

		/// <summary>
		/// Randomizes the 253 state.
		/// </summary>
		/// <param name="padCodeword">The pad codeword.</param>
		/// <param name="position">The position.</param>
		/// <returns>The randomized pad codeword.</returns>
		public byte Randomize253State(int padCodeword, int position)
		{
			// Operator order gives ((149 * (position + 1)) % 253) + 1, a value from 1 to 253.
			// Example: pad 129 at position 1 adds 298 % 253 + 1 = 46, which gives 175.
			int pseudoRandomCeroCeldaPosicion = 149 * (position + 1) % 253 + 1;
			int esteValor = padCodeword + pseudoRandomCeroCeldaPosicion;
			// Sums above 254 wrap by subtracting 254. Example: position 2 adds 447 % 253 + 1 =
			// 195, and 129 + 195 = 324 becomes 70.
			if (esteValor <= 254)
				return (byte)esteValor;
			else
				return (byte)(esteValor - 254);
		}

		private DataMatrixEncoding GetEncoding()
		{
			DataMatrixEncoding encoding = DataMatrixEncoding.ASCII;
			// Auto inspects the data. All digits gives Numeric, more than three bytes above 127
			// gives Base256, and anything else gives ASCII. Empty data counts as all digits and
			// gets Numeric.
			if (this.dataEncoding == DataMatrixEncoding.Auto)
			{
				// Determine dataEncodingType
				bool isNumerical = true;
				bool isRequiringBase256 = false;
				int numNonNumerics = 0;
				byte[] data = this.GetData();

				for (int i = 0; i < data.Length; i++)
				{
					// Codes 48 to 57 are the ASCII digits '0' to '9'; any other byte clears
					// isNumerical.
					if (data[i] < 48 || data[i] > 57)
					{
						isNumerical = false;
					}
					if (data[i] > 127)
					{
						numNonNumerics++;
						// The loop stops at the fourth byte above 127. isNumerical is already
						// false by then, because such a byte is not a digit, so the early exit
						// leaves the result unchanged.
						if (numNonNumerics > 3)
						{
							isRequiringBase256 = true;
							break;
						}
					}
				}
				if (isNumerical)
					encoding = (DataMatrixEncoding.Numeric);
				else if (isRequiringBase256)
					encoding = (DataMatrixEncoding.Base256);
				else
					encoding = (DataMatrixEncoding.ASCII);
			}
			else
				encoding = this.dataEncoding;
			return encoding;
		}
  
		private OutlineService CreateEncoder(DataMatrixEncoding encoding)
		{
			OutlineService encoder = null;
			
			// Only Numeric and Base256 get their own encoder; ASCII and any other value use
			// FormStack. GetEncoding never passes Auto here, because it resolves Auto to one of
			// the three concrete encodings.
			switch (encoding) {
				case DataMatrixEncoding.Numeric:
					encoder = new DriveManager();
					break;
				case DataMatrixEncoding.Base256:
					encoder = new MethodAttribute();
					break;
				default:
					encoder = new FormStack();
					break;
			}

			return encoder;
		}

		private byte[] EncodeData()
		{
			// Each caller re-encodes whatever GetData returns at that moment.
			DataMatrixEncoding encoding = this.GetEncoding();
			OutlineService encoder = this.CreateEncoder(encoding);
			byte[] encoded = encoder.EncodeToCodewords(this.GetData());
			return encoded;
		}

		private ReferenceFactory FindSymbol(byte[] data)
		{
			ReferenceFactory symbol = null;
			if (this.barcodeSize != DataMatrixBarcodeSize.Auto)
			{
				// A fixed size must hold all codewords; if it does not, the result is null rather
				// than a larger size.
				symbol = symbolSizes[(int)this.barcodeSize];
				if (data.Length > symbol.DataCodewordCount)
					symbol = null;
			}
			else
			{
				// Scans in table order and leaves null when even the last entry is too small.
				for (int i = 0; i < symbolSizes.Length; i++)
				{
					if (data.Length <= symbolSizes[i].DataCodewordCount)
					{
						symbol = symbolSizes[i];
						break;
					}
				}
			}
			return symbol;
		}
		
		private byte[] AddPadding(byte[] data, ReferenceFactory symbol)
		{
			// When the data already fills the capacity, the same array is returned, not a copy;
			// FindSymbol ensures the data is never longer.
			byte[] padded = data;
			if (data.Length < symbol.DataCodewordCount)
			{
				padded = new byte[symbol.DataCodewordCount];
				Array.Copy(data, 0, padded, 0, data.Length);
				for (int i = data.Length; i < padded.Length; i++)
				{
					// the first pad codeword is 129, the following ones are
					// scrambled with the 253-state randomizing algorithm
					if (i == data.Length)
						padded[i] = 129;
					else
					{
						// Position i is the index in the whole codeword stream, so the scrambled
						// value depends on where padding starts. Example: 3 data codewords in a
						// 5-codeword symbol give 129 at index 3 and Randomize253State(129, 4) =
						// 115 at index 4.
						padded[i] = this.Randomize253State(129, i);
					}
				}
			}
			return padded;
		}

		private byte[] AddErrorCorrection(byte[] data, ReferenceFactory symbol)
		{
			byte[] result = null;
			byte[] paddedData = this.AddPadding(data, symbol);
			// SplitCommand is the number of error-correction blocks. With one block, the whole
			// padded stream gets a single set of error codewords, placed after the data.
			if (symbol.SplitCommand == 1)
			{ // not interleaved
				byte[] eccs = TextFileSet.ComputeErrorCorrection(paddedData, symbol.ErrorCodewordCount, 256, fieldPolynomial);
				result = new byte[paddedData.Length + eccs.Length - 1];
				Array.Copy(paddedData, 0, result, 0, paddedData.Length);
				Array.Copy(eccs, 0, result, paddedData.Length, eccs.Length - 1);
			}
			else
			{ // interleaved
				// Only the 144 x 144 size is treated as trimmed.
				bool isTrimmed = symbol.SymbolRows == 144 && symbol.SymbolColumns == 144;
				byte[][] dataBlocks = new byte[symbol.SplitCommand][];
				byte[][] eccBlocks = new byte[symbol.SplitCommand][];
				int blockDataLength = symbol.BlockDataCodewordCount;
				int blockEccLength = symbol.ErrorCodewordCount / symbol.SplitCommand;
				int i;
				for (i = 0; i < symbol.SplitCommand; i++)
				{
					dataBlocks[i] = new byte[blockDataLength];
				}
				int j, k, index;
				for (j = 0; j < blockDataLength; j++)
				{
					for (k = 0; k < symbol.SplitCommand; k++)
					{
						// Codewords are dealt out round-robin: stream index j * SplitCommand + k
						// goes to block k, slot j. With 2 blocks, indices 0, 2 and 4 fill block 0,
						// and 1, 3 and 5 fill block 1; slots past the end of the stream stay zero.
						index = j * symbol.SplitCommand + k;
						if (index < paddedData.Length)
							dataBlocks[k][j] = paddedData[index];
					}
				}
				int block, dataLength;
				for (block = 0; block < symbol.SplitCommand; block++)
				{
					dataLength = dataBlocks[block].Length;
					// The shorter length is passed to ComputeErrorCorrection, while the block
					// array keeps its full length.
					if (isTrimmed && block >= symbol.SplitCommand - 2)
					{ // the last two blocks hold one data codeword less
						dataLength--;
					}
					eccBlocks[block] = TextFileSet.ComputeErrorCorrection(dataBlocks[block], dataLength, blockEccLength, 256, fieldPolynomial);
				}
				byte[] interleavedEcc = new byte[symbol.ErrorCodewordCount];
				for (int eccIndex = 0; eccIndex < blockEccLength; eccIndex++)
				{
					for (int blockIndex = 0; blockIndex < symbol.SplitCommand; blockIndex++)
					{
						// Error codewords are interleaved the same way: codeword e of block b
						// lands at e * SplitCommand + b.
						interleavedEcc[eccIndex * symbol.SplitCommand + blockIndex] = eccBlocks[blockIndex][eccIndex];
					}
				}
				// The data part keeps its original order; only the error part is interleaved.
				result = new byte[paddedData.Length + interleavedEcc.Length];
				Array.Copy(paddedData, 0, result, 0, paddedData.Length);
				Array.Copy(interleavedEcc, 0, result, paddedData.Length, interleavedEcc.Length);
			}
			return result;
		}

		/// <summary>
		/// Renders this instance.
		/// </summary>
		protected internal override void Render()
		{
			byte[] data = this.EncodeData();

			ReferenceFactory symbol = this.FindSymbol(data);

			// Unlike the size getters, drawing fails with an exception when no symbol holds the
			// data.
			if (symbol == null)
				throw new PdfBarcodeException(XmlFileSite.SaveToolbox(229022));

			byte[] codewords = this.AddErrorCorrection(data, symbol);

			TextFileEditor placement = new TextFileEditor();
			// Each mapping entry is 0 for an empty module, 1 for a fixed dark module, or (codeword
			// number + 1) times ten plus a bit number, as decoded in the drawing loop below.
			int[] modules = placement.BuildMappingMatrix(symbol.MappingMatrixRows, symbol.MappingMatrixColumns);
			placement = null;

			double moduleWidth = this.xDimension;
			double moduleHeight = this.xDimension;
			double startX = this.left;
			double startY = this.managerInstance;
			// draw background
			if (this.backgroundColor != null)
				this.optionsSet.FillRectangle(startX, startY, this.Width, this.Height, this.backgroundColor);

			// next we need to add quiet zone
			startX += this.LeftQuietZone * this.xDimension;
			// Moves the origin past the left quiet zone and DetachFunction modules down, where the
			// first region's finder pattern starts.
			startY += this.DetachFunction * this.xDimension;

			// then we draw the finder pattern around each data region
			double regionWidth = (symbol.RegionColumns + 2) * moduleWidth;
			// Each region spans its data modules plus one finder module on each side, hence the +
			// 2.
			double regionHeight = (symbol.RegionRows + 2) * moduleHeight;
			for (int regionRow = 0; regionRow < symbol.VerticalRegionCount; regionRow++)
			{
				for (int regionColumn = 0; regionColumn < symbol.HorizontalRegionCount; regionColumn++)
				{
					// solid left and bottom lines
					this.optionsSet.FillRectangle(startX + regionColumn * regionWidth, startY + regionRow * regionHeight, moduleWidth, regionHeight, this.barColor);
					// The solid left column spans the region's full height and the solid bottom
					// row its full width; the two share the bottom-left corner.
					this.optionsSet.FillRectangle(startX + regionColumn * regionWidth, startY + regionRow * regionHeight + regionHeight - moduleHeight, regionWidth, moduleHeight, this.barColor);
					// top timing line
					for (int timingColumn = 0; timingColumn < symbol.RegionColumns; timingColumn++)
					{
						// matrix alternate dark or light
						if (timingColumn % 2 == 1)
						{
							// Covers the modules between the two side columns; odd offsets are
							// dark, so the module next to the solid left column is light.
							this.optionsSet.FillRectangle(startX + regionColumn * regionWidth + moduleWidth + timingColumn * moduleWidth, startY + regionRow * regionHeight, moduleWidth, moduleHeight, this.barColor);
						}
					}

					// right timing line
					for (int timingRow = 0; timingRow < symbol.RegionRows; timingRow++)
				{
						if (timingRow % 2 == 1)
						{
							// Draws rows 0 to RegionRows - 1 of the right column from the region
							// top, with odd rows dark; the bottom-right corner comes from the
							// solid bottom row.
							this.optionsSet.FillRectangle(startX + regionColumn * regionWidth + regionWidth - moduleWidth, startY + regionRow * regionHeight + timingRow * moduleHeight, moduleWidth, moduleHeight, this.barColor);
						}
					}
				}
			}

			 // draw dataCell
			startX = this.left + this.LeftQuietZone * this.xDimension + moduleWidth;
			// The data origin is one module inside the first region, past its left column and top
			// timing row.
			startY = this.managerInstance + this.DetachFunction * this.xDimension + moduleHeight;

			for (int row = 0; row < symbol.MappingMatrixRows; row++)
			{
				for (int column = 0; column < symbol.MappingMatrixColumns; column++)
				{
					// modules is row-major, with MappingMatrixColumns entries per row.
					int moduleValue = modules[row * symbol.MappingMatrixColumns + column];
					if (moduleValue != 0)
					{
						double moduleX = startX + column * moduleWidth;
						double moduleY = startY + row * moduleHeight;
						// skip the finder pattern lines between data regions
						moduleX += (column / symbol.RegionColumns) * 2 * moduleWidth;
						// Each region boundary crossed adds two finder modules. Example: with
						// RegionColumns 14, column 15 lies in the second region and moves right by
						// 2 modules.
						moduleY += (row / symbol.RegionRows) * 2 * moduleHeight;
						if (moduleValue == 1)
						{ // fixed dark module
							this.optionsSet.FillRectangle(moduleX, moduleY, moduleWidth, moduleHeight, this.barColor);
						}
						else
						{ // read the bit from its codeword
							int codewordIndex = moduleValue / 10 - 1;
							// Example: value 23 selects codewords[1] and bit 3, and shifting right
							// by 5 tests the third bit from the top; so bit 1 is the most
							// significant bit and bit 8 the lowest.
							int bitIndex = moduleValue % 10;
							byte codeword = codewords[codewordIndex];
							codeword >>= (8 - bitIndex);
							if ((codeword & 0x1) == 1)
							{
								this.optionsSet.FillRectangle(moduleX, moduleY, moduleWidth, moduleHeight, this.barColor);
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
